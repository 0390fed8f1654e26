// Stand-in for NGUI (a Unity UI plug-in), not NGUI: the widget members the scripts set; nothing is drawn, the player prints them.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	/// <summary>
	/// A plain field here, so any value is kept; NGUI's setter clamps it to 0..1.
	/// </summary>
	public float fillAmount;
}
