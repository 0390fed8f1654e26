// Stand-in for the Unity engine (UnityEngine), not the engine: time, input, screen, the player's platform, saved prefs, settings and the OnGUI calls, fed and read by the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Time {
		public static float timeScale = 1, deltaTime, timeSinceLevelLoad;
	}

	public class Input {
		public static HashSet<string> pressed = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetButtonDown (string buttonName) { return pressed.Contains(buttonName); }
		public static bool GetKeyDown (string name) { return pressed.Contains(name); }
		/// <summary>
		/// An axis never set in axes reads 0 here, where Unity throws for an axis that is not set
		/// up.
		/// </summary>
		public static float GetAxis (string axisName) { float value; axes.TryGetValue(axisName, out value); return value; }
	}

	public class Screen {
		public static int width = 1024, height = 768;
	}

	public enum RuntimePlatform { LinuxPlayer, OSXWebPlayer, WindowsWebPlayer, OSXDashboardPlayer }

	public class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string absoluteURL = "", srcValue = "";
		/// <summary>
		/// Always 0, unlike Unity, which gives the index of the loaded level.
		/// </summary>
		public static int loadedLevel { get { return 0; } }
		public static bool isWebPlayer { get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; } }
		/// <summary>
		/// index is ignored: at the end of the frame Engine.Load clears all objects and runs loader
		/// again, where Unity loads the level at that index.
		/// </summary>
		public static void LoadLevel (int index) { Engine.loading = true; }
		public static void ExternalEval (string script) { Console.WriteLine("ExternalEval: " + script); }
	}

	public class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> Read () {
			return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}
		public static int GetInt (string key) { int value; Read().TryGetValue(key, out value); return value; }
		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class QualitySettings {
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel () { return level; }
		public static void IncreaseLevel () { level = Math.Min(level + 1, names.Length - 1); }
		public static void DecreaseLevel () { level = Math.Max(level - 1, 0); }
	}

	public class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}

	public class GUIStyle {
		public float fixedHeight;
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
	}

	public class GUI {
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static List<string> shown = new List<string>();
		public static string click;
		public static float? slider;
		public static bool Button (Rect position, string text) { return GUILayout.Button(text); }
		public static void DrawTexture (Rect position, Texture image) { }
	}

	public class GUILayout {
		public static bool Button (string text) { GUI.shown.Add(text); return GUI.click == text; }
		public static void Label (string text) { GUI.shown.Add(text); }
		public static void Label (Texture image) { GUI.shown.Add(image.name); }
		public static int Toolbar (int selected, string[] texts) {
			GUI.shown.AddRange(texts);
			int clicked = Array.IndexOf(texts, GUI.click);
			return clicked < 0 ? selected : clicked;
		}
		public static float HorizontalSlider (float value, float leftValue, float rightValue) {
			value = Mathf.Clamp(GUI.slider ?? value, leftValue, rightValue);
			GUI.shown.Add("slider " + value);
			return value;
		}
		public static void BeginArea (Rect screenRect) { }
		public static void EndArea () { }
		public static void BeginHorizontal () { }
		public static void EndHorizontal () { }
	}
}
