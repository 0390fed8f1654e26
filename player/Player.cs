// The player: the host's part of Unity's player, on the engine stand-in in stubs/. It builds the level in code, as its scene
// would (blank placeholders for art), runs frames, takes typed commands and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static state shared by Build, Command and Show. Build fills these fields on each load, and
/// Command and Show read them, so Start must run before either.
/// </summary>
public static class Player {
	public static bool ongui;
	public static LevelController level;
	public static CharacterScript character;
	public static EasyButton explosionButton;
	public static UILabel killCount, timer, highScore;
	public static UISprite healthBar;
	public static GameObject[] menus;
	static readonly string[] menuHandlers = { "classicButtonPressed", "fixedButtonPressed", "continueButtonPressed", "howToButtonPressed", "backButtonPressed", "RestartGame" };

	/// <summary>
	/// Each argument is either "ongui", which picks the OnGUI menu, or a size such as "800x600",
	/// which sets the width to 800 and the height to 600. Any other argument with exactly one 'x'
	/// must be two integers, or int.Parse throws.
	/// </summary>
	public static void Main (string[] args) {
		foreach (string arg in args) {
			string[] size = arg.Split('x');
			if (arg == "ongui") ongui = true;
			else if (size.Length == 2) { Screen.width = int.Parse(size[0]); Screen.height = int.Parse(size[1]); }
		}
		Start();
		Console.WriteLine(Show());
		for (string line; (line = Console.ReadLine()) != null; ) {
			Command(line.Trim());
			Console.WriteLine(Show());
		}
	}

	public static void Start () {
		// Build is handed to the engine as its loader before Load, so the level is built through
		// the engine's own loading call.
		Engine.loader = Build;
		Engine.Load();
	}

	public static void Command (string line) {
		string[] words = line.Split(' ');
		float seconds;
		// A line that parses as a number is a span of seconds, run as Math.Round(seconds * 30)
		// frames of 1/30 s. "0.5" gives 15 frames and "1.1" gives 33, while "0" or a negative
		// gives none. It returns early, skipping the single frame below.
		if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			for (int frame = 0; frame < Math.Round(seconds * 30); frame++) Engine.Frame(1 / 30f);
			return;
		}
		// Values are parsed with the invariant culture, so "0.5" reads alike on any locale. A
		// non-numeric value makes float.Parse throw.
		if ((words[0] == "Horizontal" || words[0] == "Vertical") && words.Length > 1) Input.axes[words[0]] = float.Parse(words[1], CultureInfo.InvariantCulture);
		else if (words[0] == "slider" && words.Length > 1) GUI.slider = float.Parse(words[1], CultureInfo.InvariantCulture);
		else if (line == "Fire1" || line == "Fire2" || line == "escape") Input.pressed.Add(line);
		else {
			// Any other line counts as a click on a button with that text. Only names in
			// menuHandlers are also sent as messages to the level controller's object.
			GUI.click = line;
			if (menuHandlers.Contains(line)) level.gameObject.SendMessage(line);
		}
		// Every non-numeric command advances exactly one frame, so the scripts see the input
		// before the screen is printed.
		Engine.Frame(1 / 30f);
	}

	public static string Show () {
		// Health prints as a percentage, so 0.5 shows "50%". Active menus are listed in array
		// order, and the page line appears only while GUI.shown has entries.
		return timer.text + "  |  " + killCount.text + "  |  high score " + highScore.text + "  |  health " + healthBar.fillAmount.ToString("0%", CultureInfo.InvariantCulture)
			+ "  |  explosion " + (explosionButton.isActivated ? "on" : "off")
			+ "\nmenus: " + string.Join(" ", menus.Where(m => m.active).Select(m => m.name))
			+ (GUI.shown.Count > 0 ? "\npage: " + string.Join(" | ", GUI.shown) : "")
			+ "\nminions " + GameObject.FindGameObjectsWithTag("Enemy").Length + "  |  character " + character.transform.position + "  |  camera " + Camera.main.transform.position + "\n";
	}

	static GameObject Make (string name, float x, float z, float radius) {
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, 0, z);
		// A radius of zero or less leaves the object without a Collider.
		if (radius > 0) made.AddComponent<Collider>().radius = radius;
		return made;
	}

	static GameObject Prefab (GameObject made) {
		// Takes the object and each child under its transform out of Engine.objects, so it stays
		// only as a template the scripts hold. Children must be attached before this call to leave
		// with it.
		foreach (Transform part in made.transform.GetComponentsInChildren(typeof(Transform))) Engine.objects.Remove(part.gameObject);
		return made;
	}

	static UILabel Label (string name, string text) {
		UILabel label = new GameObject(name).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static void Build () {
		// The index order matters, since GUIScript and GameMenu below take 0 as StartMenu through
		// 4 as Controls. Only StartMenu starts active, and only without ongui.
		menus = new[] { "StartMenu", "PauseMenu", "HowToPlay", "EndMenu", "Controls" }.Select(name => new GameObject(name) { active = name == "StartMenu" && !ongui }).ToArray();
		healthBar = new GameObject("HealthBar").AddComponent<UISprite>();
		killCount = Label("KillCount", "0  Hell Minions Slain!");
		timer = Label("Timer", "0:00");
		highScore = Label("HighScore", "0");
		foreach (string name in new[] { "BasicSpellButton", "JumpButton", "PauseButton" }) new GameObject(name).AddComponent<EasyButton>();
		new GameObject("Joystick").AddComponent<EasyJoystick>();
		explosionButton = new GameObject("ExplosionButton").AddComponent<EasyButton>();
		Make("Buildings", 12, 12, 3);
		GameObject well = Make("Well", 0, 0, 1);

		GameObject hero = Make("Character", 0, -4, 0.5f);
		character = hero.AddComponent<CharacterScript>();
		hero.AddComponent<ThirdPersonController>();
		hero.AddComponent<ThirdPersonCamera>().enabled = false;
		hero.AddComponent<Animation>();
		character.explosionButton = explosionButton;
		character.healthBar = healthBar;
		character.damageAnimation = new AnimationClip { name = "damage" };
		character.deathAnimation = new AnimationClip { name = "death" };
		character.castAnimation = new AnimationClip { name = "cast" };
		GameObject spell = Make("OBJ_Spell", 0, 0, 0.5f);
		spell.GetComponent<Collider>().isTrigger = true;
		spell.AddComponent<PlayerProjectile>();
		spell.AddComponent<Renderer>();
		// Parenting meteorSpray before Prefab takes it out of Engine.objects along with the spell.
		Make("meteorSpray", 0, 0, 0).AddComponent<ParticleEmitter>().transform.parent = spell.transform;
		character.projectileObj = Prefab(spell);
		character.explosionObj = Prefab(Make("OBJ_Explosion", 0, 0, 0));
		character.explosionObj.AddComponent<ParticleEmitter>();
		character.explosionObj.AddComponent<ParticleAnimator>();
		character.ptsPrefab = Prefab(Make("OBJ_DamageText", 0, 0, 0)).transform;
		character.ptsPrefab.gameObject.AddComponent<GUIText>();
		character.ptsPrefab.gameObject.AddComponent<DamageText>();

		GameObject view = Make("Main Camera", 0, 0, 0);
		view.tag = "MainCamera";
		view.AddComponent<Camera>();
		// The look direction (0, -10, 8) points down and forward, matching distanceUp 10 and
		// distanceBack 8.
		view.transform.rotation = Quaternion.LookRotation(new Vector3(0, -10, 8));
		AlternateCameraScript fixedCamera = view.AddComponent<AlternateCameraScript>();
		fixedCamera.target = hero.transform;
		fixedCamera.distanceUp = 10;
		fixedCamera.distanceBack = 8;

		GameObject controller = new GameObject("LevelController");
		level = controller.AddComponent<LevelController>();
		level.devilObj = new[] { "OBJ_Imp", "OBJ_LegionDevil", "OBJ_Spinagon", "OBJ_Cornugon", "OBJ_ImpPoison" }.Select(name => Prefab(Make(name, 0, 0, 0.5f))).ToArray();
		foreach (GameObject devil in level.devilObj) devil.AddComponent<SCR_devil>();
		level.characterObj = hero;
		level.wellObj = well;
		level.playerSpawn = hero.transform;
		// Eight points on a circle of radius 20, 45° apart: i = 0 gives (0, 0, 20) and i = 2 gives
		// about (20, 0, 0).
		level.enemySpawnPoints = Enumerable.Range(0, 8).Select(i => Make("EnemySpawn", 20 * (float) Math.Sin(i * Math.PI / 4), 20 * (float) Math.Cos(i * Math.PI / 4), 0).transform).ToArray();
		level.killCountText = killCount;
		level.timerText = timer;
		if (ongui) {
			GameMenu menu = controller.AddComponent<GameMenu>();
			string[] sizes = { "XXS", "XS", "S", "M", "L", "XL", "XXL" };
			for (int i = 0; i < sizes.Length; i++) {
				GUISkin skin = new GUISkin { name = sizes[i] + "Skin" };
				// Fonts grow by 2 and button heights by 5 per step, so XXS gets 8 and 20, M gets
				// 14 and 35, and XXL gets 20 and 50.
				skin.label.fontSize = skin.button.fontSize = 8 + 2 * i;
				skin.button.fixedHeight = 20 + 5 * i;
				// Each skin goes into the GameMenu field with the same name, such as "MSkin".
				// Without a public field of that name, GetField returns null and SetValue throws.
				typeof(GameMenu).GetField(skin.name).SetValue(menu, skin);
			}
			menu.BGImageFile = new Texture { name = "Background" };
			menu.crediticons = new[] { new Texture { name = "Bluefield Games logo" } };
			menu.howToPlayIcons = new[] { new Texture { name = "Poison imp icon" }, new Texture { name = "Hell minion icon" } };
			menu.start = menus[4];
		}
		else {
			GUIScript gui = controller.AddComponent<GUIScript>();
			gui.startMenu = menus[0];
			gui.pauseMenu = menus[1];
			gui.howToPlay = menus[2];
			gui.endMenu = menus[3];
			gui.controls = menus[4];
			gui.highScoreLabel = highScore;
		}
	}
}
