/*
 * Runs a pause menu drawn with the immediate-mode GUI, where the game counts as paused whenever
 * Time.timeScale is 0. Start picks a skin and menu size from the screen and pauses at once, so the
 * level opens on the main page. Escape, or GameHasEnded, moves between pages through
 * EscapePressed, while OnGUI draws the page named by currentPage each frame, but only while
 * paused. Every page is drawn between BeginPage and EndPage, which open and close one GUILayout
 * area and add a Back button on subpages.
 */
using UnityEngine;

[System.Serializable]
public class GameMenu : MonoBehaviour
{
	/// <summary>
	/// Chosen in Start; OnGUI applies it only when it is set.
	/// </summary>
	private GUISkin skin;

	public GUISkin XXSSkin;

	public GUISkin XSSkin;

	public GUISkin SSkin;

	public GUISkin MSkin;

	public GUISkin LSkin;

	public GUISkin XLSkin;

	public GUISkin XXLSkin;

	public int menuWidth;

	public int menuHeight;

	private float gldepth;

	/// <summary>
	/// Seconds of level time below which IsBeginning is true; at 0.1, only the opening menu counts
	/// as the beginning.
	/// </summary>
	private float startTime;

	public Material mat;

	public Texture BGImageFile;

	/// <summary>
	/// Time scale captured by PauseGame and put back by UnPauseGame.
	/// </summary>
	private float savedTimeScale;

	private bool gameEnded;

	public GameObject start;

	public string url;

	public Color statColor;

	public string[] credits;

	public Texture[] crediticons;

	public string[] howToPlays;

	public Texture[] howToPlayIcons;

	public string wellIsToxic;

	/// <summary>
	/// Page.None while playing; any other value names the page OnGUI draws.
	/// </summary>
	private Page currentPage;

	private int toolbarInt;

	private string[] toolbarStrings;

	public GameMenu()
	{
		menuWidth = 300;
		menuHeight = 300;
		gldepth = -0.5f;
		startTime = 0.1f;
		url = "unity.html";
		statColor = Color.white;
		credits = new string[3]
		{
			"A Bluefield Games Production",
			"Programming by Jane Doe",
			"Copyright (c) 2014 Bluefield Games"
		};
		howToPlays = new string[4]
		{
			"You are a wizard, whose home town is under attack from hell minions!",
			"The little green guys are trying to poison your town's well.",
			"Don't let them!",
			"The other minions will try and hurt you."
		};
		wellIsToxic = "The well is toxic!";
		toolbarStrings = new string[2] { "Audio", "Graphics" };
	}

	/// <summary>
	/// Tiers are tried smallest first, and a tier matches if either side is below its limit, so the
	/// smaller side decides: 800x600 passes the first three tests (800 is not below 640, 600 is not
	/// below 480) and gets MSkin at 500x460. The XL test uses &lt;=, so 1920x1080 stays XL and only
	/// screens larger on both sides get XXL.
	/// </summary>
	public virtual void Start()
	{
		if (Screen.width < 320 || Screen.height < 240)
		{
			skin = XXSSkin;
			menuWidth = 240;
			menuHeight = 180;
			Debug.Log("XXS Skin");
		}
		else if (Screen.width < 480 || Screen.height < 320)
		{
			skin = XSSkin;
			menuWidth = 300;
			menuHeight = 230;
			Debug.Log("XS Skin");
		}
		else if (Screen.width < 640 || Screen.height < 480)
		{
			skin = SSkin;
			menuWidth = 400;
			menuHeight = 300;
			Debug.Log("S Skin");
		}
		else if (Screen.width < 960 || Screen.height < 720)
		{
			skin = MSkin;
			menuWidth = 500;
			menuHeight = 460;
			Debug.Log("M Skin");
		}
		else if (Screen.width < 1280 || Screen.height < 960)
		{
			skin = LSkin;
			menuWidth = 500;
			menuHeight = 700;
			Debug.Log("L Skin");
		}
		else if (Screen.width <= 1920 || Screen.height <= 1080)
		{
			skin = XLSkin;
			menuWidth = 600;
			menuHeight = 900;
			Debug.Log("XL Skin");
		}
		else
		{
			skin = XXLSkin;
			menuWidth = 1000;
			menuHeight = 1000;
			Debug.Log("XXL Skin");
		}
		// Setting the scale to 1 before pausing makes PauseGame save 1, which the first Continue
		// restores.
		Time.timeScale = 1f;
		PauseGame();
	}

	public static bool IsDashboard()
	{
		return Application.platform == RuntimePlatform.OSXDashboardPlayer;
	}

	public static bool IsBrowser()
	{
		return Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer;
	}

	public virtual string GetHighScore()
	{
		// PlayerPrefs returns 0 for a missing key, so a fresh install shows "High Score - 0".
		int highScore = PlayerPrefs.GetInt("highscore");
		return (highScore == 0) ? "High Score - 0" : ("High Score - " + highScore);
	}

	public virtual void LateUpdate()
	{
		if (Input.GetKeyDown("escape"))
		{
			EscapePressed();
		}
	}

	/// <summary>
	/// The end is marked before EscapePressed runs so that, if the game is playing, the pause shows
	/// the end message; if the main page is already up, nothing changes.
	/// </summary>
	public virtual void GameHasEnded()
	{
		Debug.Log("GameHasEnded");
		gameEnded = true;
		EscapePressed();
	}

	/// <summary>
	/// From play it pauses; on the main page it resumes, but not at the beginning or after the game
	/// has ended, so those menus cannot be dismissed with Escape; on any subpage it returns to the
	/// main page.
	/// </summary>
	public virtual void EscapePressed()
	{
		switch (currentPage)
		{
		case Page.None:
			PauseGame();
			break;
		case Page.Main:
			if (!IsBeginning() && !gameEnded)
			{
				UnPauseGame();
			}
			break;
		default:
			currentPage = Page.Main;
			break;
		}
	}

	public virtual void OnGUI()
	{
		if (skin != null)
		{
			GUI.skin = skin;
		}
		// Nothing is drawn while playing, and Page.None has no case here.
		if (IsGamePaused())
		{
			GUI.color = statColor;
			switch (currentPage)
			{
			case Page.Main:
				PauseMenu();
				break;
			case Page.Options:
				ShowToolbar();
				break;
			case Page.HowToPlay:
				ShowHowToPlay();
				break;
			case Page.Credits:
				ShowCredits();
				break;
			}
		}
	}

	public virtual void ShowToolbar()
	{
		BeginPage(menuWidth, menuHeight);
		// toolbarInt persists across frames, so the last chosen tab is still open when the page is
		// reopened.
		toolbarInt = GUILayout.Toolbar(toolbarInt, toolbarStrings);
		switch (toolbarInt)
		{
		case 0:
			VolumeControl();
			break;
		case 1:
			Qualities();
			QualityControl();
			break;
		}
		EndPage();
	}

	public virtual void ShowCredits()
	{
		BeginPage((int)(Screen.width * 0.8f), (int)(Screen.height * 0.8f));
		foreach (string line in credits)
		{
			GUILayout.Label(line);
		}
		foreach (Texture icon in crediticons)
		{
			GUILayout.Label(icon);
		}
		EndPage();
	}

	public virtual void ShowHowToPlay()
	{
		BeginPage((int)(Screen.width * 0.8f), (int)(Screen.height * 0.8f));
		foreach (string line in howToPlays)
		{
			GUILayout.Label(line);
		}
		foreach (Texture icon in howToPlayIcons)
		{
			GUILayout.Label(icon);
		}
		EndPage();
	}

	public virtual void ShowBackButton()
	{
		// Pinned 10 px above the bottom edge, centred and as wide as the menu; it is drawn after
		// EndArea, so it uses screen coordinates and sits in the same place on every subpage.
		if (GUI.Button(new Rect(Screen.width / 2 - menuWidth / 2, Screen.height - skin.button.fixedHeight - 10f, menuWidth, skin.button.fixedHeight), "Back"))
		{
			currentPage = Page.Main;
		}
	}

	public virtual void Qualities()
	{
		GUILayout.Label(QualitySettings.names[QualitySettings.GetQualityLevel()]);
	}

	public virtual void QualityControl()
	{
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Decrease"))
		{
			QualitySettings.DecreaseLevel();
		}
		if (GUILayout.Button("Increase"))
		{
			QualitySettings.IncreaseLevel();
		}
		GUILayout.EndHorizontal();
	}

	public virtual void VolumeControl()
	{
		GUILayout.Label("Volume");
		AudioListener.volume = GUILayout.HorizontalSlider(AudioListener.volume, 0f, 1f);
	}

	/// <summary>
	/// Must be paired with EndPage in the same OnGUI pass, since the layout area opened here is
	/// closed there.
	/// </summary>
	public virtual void BeginPage(int width, int height)
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), BGImageFile);
		GUILayout.BeginArea(new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height));
	}

	public virtual void EndPage()
	{
		GUILayout.EndArea();
		if (currentPage != Page.Main)
		{
			ShowBackButton();
		}
	}

	public virtual bool IsBeginning()
	{
		return Time.timeSinceLevelLoad < startTime;
	}

	public virtual void PauseMenu()
	{
		BeginPage(menuWidth, menuHeight);
		// Both objects are looked up by name every time the main page is drawn.
		ThirdPersonCamera thirdPersonCamera = (ThirdPersonCamera)GameObject.Find("Character").GetComponent("ThirdPersonCamera");
		AlternateCameraScript alternateCameraScript = (AlternateCameraScript)GameObject.Find("Main Camera").GetComponent("AlternateCameraScript");
		if (!gameEnded)
		{
			// At the beginning, the first button starts play with the third-person camera and the
			// second with the alternate camera; later, only Continue remains.
			if (GUILayout.Button(IsBeginning() ? "Play Classic Cam" : "Continue"))
			{
				if (IsBeginning())
				{
					thirdPersonCamera.enabled = true;
					alternateCameraScript.enabled = false;
				}
				UnPauseGame();
			}
			if (IsBeginning() && GUILayout.Button("Play Fixed Cam"))
			{
				thirdPersonCamera.enabled = false;
				alternateCameraScript.enabled = true;
				UnPauseGame();
			}
			if (GUILayout.Button("Options"))
			{
				currentPage = Page.Options;
			}
			if (GUILayout.Button("How To Play"))
			{
				currentPage = Page.HowToPlay;
			}
			if (GUILayout.Button("Credits"))
			{
				currentPage = Page.Credits;
			}
		}
		else
		{
			// The end message uses a rich-text size tag at twice the skin's label font size, so 14
			// becomes 28.
			int fontSize = skin.label.fontSize * 2;
			Debug.Log("Font Size: " + fontSize);
			GUILayout.Label("<size=" + fontSize + ">" + wellIsToxic + "</size>");
		}
		// Restart reloads the current level and is hidden on the opening menu.
		if (!IsBeginning() && GUILayout.Button("Restart"))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		GUILayout.Label(GetHighScore());
		EndPage();
	}

	public virtual void PauseGame()
	{
		// The order matters: UnPauseGame restores this value, and EscapePressed only calls here
		// from play, when the scale is not yet 0.
		savedTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		AudioListener.pause = true;
		currentPage = Page.Main;
	}

	public virtual void UnPauseGame()
	{
		Time.timeScale = savedTimeScale;
		AudioListener.pause = false;
		currentPage = Page.None;
		// On the first unpause, at the beginning, the start object is switched on.
		if (IsBeginning() && start != null)
		{
			start.active = true;
		}
	}

	public virtual bool IsGamePaused()
	{
		return Time.timeScale == 0f;
	}

	/// <summary>
	/// If the application is paused or resumed while the menu is up, audio is paused again.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		if (IsGamePaused())
		{
			AudioListener.pause = true;
		}
	}
}
