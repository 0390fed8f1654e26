/// <summary>
/// Names the pages; None comes first, so it is the default for any unset Page value.
/// </summary>
public enum Page {
	None,
	Main,
	Options,
	HowToPlay,
	Credits
}
