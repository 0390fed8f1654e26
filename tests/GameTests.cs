/*
 * Level holds helpers that drive Player's own level through its typed commands. GameTests uses
 * them with the NGUI-style menus and a Linux player platform set in its constructor. Engine, input
 * and player state are static, so parallel runs are switched off, and each scenario starts with
 * Begin. Spawn and Play let a test control exactly which minions appear.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Level;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the player's own level with its typed commands; the engine state is static, so tests run one at a time.
static class Level {
	public static void Begin () {
		// Input.axes is static, so an axis left set by an earlier test would otherwise keep moving
		// the wizard.
		Input.axes.Clear();
		Player.Start();
	}

	public static void Run (params string[] commands) { foreach (string command in commands) Player.Command(command); }

	public static GameObject[] Minions () { return GameObject.FindGameObjectsWithTag("Enemy"); }

	public static GameObject Spawn (int type, float x, float z) {
		Transform point = new GameObject("Point").transform;
		point.position = new Vector3(x, 0, z);
		int max = Player.level.maxDevilCount;
		// The cap is raised to one above the current count for this single call and then restored.
		// The new minion is taken to be the last one FindGameObjectsWithTag returns.
		Player.level.maxDevilCount = Player.level.devilCount + 1;
		Player.level.SpawnDevil(point, type);
		Player.level.maxDevilCount = max;
		return Minions().Last();
	}

	// Plays with no minions but those a test spawns.
	public static void Play () {
		Begin();
		Player.level.maxDevilCount = 0;
		Run(Player.ongui ? "Play Classic Cam" : "classicButtonPressed");
	}
}

public class GameTests {
	public GameTests () {
		Player.ongui = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	[Fact]
	public void StartsPausedOnTheStartMenu () {
		PlayerPrefs.SetInt("highscore", 7);
		Begin();
		// While paused on the start menu, the axis and two seconds of frames leave the wizard at
		// its spawn point (0, 0, -4).
		Run("Horizontal 1", "2", "escape");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("0:00  |  0  Hell Minions Slain!  |  high score 7  |", Player.Show());
		Assert.Contains("menus: StartMenu PauseMenu\nminions 0  |  character (0.0, 0.0, -4.0)", Player.Show());
		Assert.False(GameObject.Find("JumpButton").GetComponent<EasyButton>().enabled);
	}

	[Fact]
	public void MenuButtonsChooseTheCameraAndStartPlay () {
		Begin();
		Run("fixedButtonPressed", "Vertical 1", "0.5");
		Assert.Equal(1, Time.timeScale);
		Vector3 hero = Player.character.transform.position, view = Camera.main.transform.position;
		// The fixed camera sits 10 above and 8 behind in z. The classic camera below sits 7 behind
		// the wizard's facing, here +x, and 3 above.
		Assert.Equal(hero.y + 10, view.y, 0.01);
		Assert.Equal(hero.z - 8, view.z, 0.01);
		Begin();
		Run("classicButtonPressed", "Horizontal 1", "0.5");
		hero = Player.character.transform.position;
		view = Camera.main.transform.position;
		Assert.Equal(hero.x - 7, view.x, 0.01);
		Assert.Equal(hero.y + 3, view.y, 0.01);
		Assert.Contains("menus: Controls", Player.Show());
	}

	[Fact]
	public void EscapePausesAndTheMenusResume () {
		Begin();
		Run("classicButtonPressed", "1", "escape");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("menus: PauseMenu\n", Player.Show());
		Run("howToButtonPressed");
		Assert.Contains("menus: PauseMenu HowToPlay\n", Player.Show());
		Run("backButtonPressed", "continueButtonPressed");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("menus: Controls\n", Player.Show());
	}

	[Fact]
	public void MinionsSpawnAtDistinctPointsAndGoForTheWellOrTheWizard () {
		Begin();
		// Seven seconds, or 210 frames, bring three minions.
		Run("classicButtonPressed", "7");
		Assert.Equal(3, Minions().Length);
		Player.level.maxDevilCount = 12;
		// A late level time and a cap of 12 let repeated SpawnRandomDevils calls fill up to 12. No
		// call may put two new minions on one point.
		Time.timeSinceLevelLoad = 300;
		for (int i = 0; i < 12; i++) {
			GameObject[] before = Minions();
			Player.level.SpawnRandomDevils();
			var points = Minions().Except(before).Select(m => m.transform.position.ToString()).ToList();
			Assert.Equal(points.Count, points.Distinct().Count());
		}
		Assert.Equal(12, Minions().Length);
		Vector3 well = GameObject.Find("Well").transform.position, hero = Player.character.transform.position;
		// Imps are measured against the well and other minions against the wizard. One second
		// later each should be 1.5 units closer, within 0.1.
		var distances = Minions().Select(m => (m, (m.transform.position - (m.name == "OBJ_Imp(Clone)" ? well : hero)).magnitude)).ToList();
		Run("1");
		foreach (var (minion, distance) in distances)
			Assert.Equal(distance - 1.5f, (minion.transform.position - (minion.name == "OBJ_Imp(Clone)" ? well : hero)).magnitude, 0.1);
	}

	[Fact]
	public void AMinionAtTheWellEndsTheGameAndRestartBeginsAnew () {
		PlayerPrefs.SetInt("highscore", 0);
		Play();
		Player.level.minionsKilled = 4;
		// Four kills at the end of the game become the stored high score.
		Spawn(0, 1, 1);
		Run("0.5");
		Assert.Equal(4, PlayerPrefs.GetInt("highscore"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("menus: EndMenu\n", Player.Show());
		// On the end menu escape changes nothing, and only RestartGame leaves it, with a new
		// LevelController.
		Run("escape", "escape");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("menus: EndMenu\n", Player.Show());
		LevelController ended = Player.level;
		Run("RestartGame");
		Assert.NotSame(ended, Player.level);
		Assert.StartsWith("0:00  |  0  Hell Minions Slain!  |  high score 4  |", Player.Show());
		Assert.Contains("menus: StartMenu PauseMenu\nminions 0", Player.Show());
	}

	[Fact]
	public void MinionsHurtTheWizardUntilHeDiesAndWakes () {
		Play();
		// Five minions sit on the wizard's spot. After 1.1 s health is half and the damage text
		// reads 2, and a second later health is 0 and the death animation plays.
		for (int i = 0; i < 5; i++) Spawn(1, 0, -4);
		Run("1.1");
		Assert.Equal(0.5f, Player.healthBar.fillAmount);
		GameObject damage = GameObject.Find("OBJ_DamageText(Clone)");
		Assert.Equal("2", damage.GetComponent<GUIText>().text);
		Run("1");
		Assert.True(damage.GetComponent<DamageText>().alpha < 0.7f);
		Assert.Equal(0, Player.healthBar.fillAmount);
		Assert.Equal("death", Player.character.animation.playing);
		// While dead the wizard ignores the axis. Two seconds later he is back at full health and
		// moving.
		Run("Horizontal 1", "1");
		Assert.Equal(0, Player.character.transform.position.x);
		Run("2");
		Assert.False(damage);
		Assert.Equal(1, Player.healthBar.fillAmount);
		Assert.True(Player.character.transform.position.x > 0);
	}

	[Fact]
	public void ASpellGrowsFliesWhereTheWizardFacesAndSlaysAMinion () {
		Play();
		// A frame of Horizontal 1 turns the wizard to +x, so the spell flies along x with z
		// unchanged.
		Run("Horizontal 1", "Horizontal 0");
		GameObject minion = Spawn(1, 8, -4);
		Run("Fire1");
		Transform spell = GameObject.Find("OBJ_Spell(Clone)").transform;
		Vector3 from = spell.position;
		float size = spell.localScale.x;
		Run("0.1");
		Assert.True(spell.localScale.x > size);
		Assert.True(spell.position.x > from.x + 0.5f);
		Assert.Equal(from.z, spell.position.z, 0.01);
		Run("1.5");
		Assert.False(minion);
		// The kill text uses "Minion" for one kill and "Minions" otherwise.
		Assert.Equal("1  Hell Minion Slain!", Player.killCount.text);
		Spawn(2, 8, -4);
		Run("Fire1", "1.5");
		Assert.Equal("2  Hell Minions Slain!", Player.killCount.text);
		GameObject bolt = new GameObject("Bolt"), trail = new GameObject("Trail");
		bolt.AddComponent<Renderer>();
		PlayerProjectile projectile = bolt.AddComponent<PlayerProjectile>();
		projectile.type = 1;
		trail.AddComponent<TrailRenderer>();
		// A trail started with a last argument of 0 is gone within 5 s, while its bolt remains.
		trail.AddComponent<SCR_attackTrail>().startUp(bolt.transform, new Vector3(0, 0, 0), Color.white, 0.2f, 0);
		projectile.startUp(1, Vector3.forward, Quaternion.identity, 6);
		Run("5");
		Assert.False(trail);
		Assert.True(bolt);
	}

	[Fact]
	public void TheExplosionSlaysEveryMinionOncePerCharge () {
		Play();
		Spawn(1, 10, 10);
		Spawn(3, -10, 10);
		// Two Fire2 presses leave a single explosion clone. The minions survive 0.2 s but not 0.4
		// s, and the spent charge lets a later minion survive another Fire2.
		Run("Fire2", "Fire2", "0.2");
		Assert.Equal(2, Minions().Length);
		Run("0.2");
		Assert.Empty(Minions());
		Assert.Single(Engine.objects, o => o.name == "OBJ_Explosion(Clone)");
		Assert.False(Player.explosionButton.isActivated);
		GameObject minion = Spawn(2, 10, 10);
		Run("Fire2", "0.5");
		Assert.True(minion);
		// With countForExtraExplosion at 3, this kill brings the charge back.
		Player.level.countForExtraExplosion = 3;
		((SCR_devil) minion.GetComponent(typeof(SCR_devil))).kill();
		Assert.True(Player.explosionButton.isActivated);
	}

	[Fact]
	public void TheTimerReadsMinutesAndTwoDigitSeconds () {
		Play();
		// 5.5 s reads "0:05" and 70.5 s reads "1:10", with seconds padded to two digits.
		Run("5.5");
		Assert.Equal("0:05", Player.timer.text);
		Run("65");
		Assert.Equal("1:10", Player.timer.text);
	}

	[Fact]
	public void TheAxesMoveAndTurnTheWizard () {
		Play();
		Run("Vertical -1", "1");
		// One second of Vertical -1 moves the wizard from z -4 to about -8.13 and turns him to
		// face -z.
		Assert.Equal(-8.13f, Player.character.transform.position.z, 0.01);
		Assert.Equal(-1, Player.character.transform.forward.z, 0.01);
	}

	[Fact]
	public void OnTheWebPlayerElsewhereTheGameSendsThePageToItsSite () {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// On a web player served from the game's own site, Begin evaluates nothing. From another
		// address it evaluates a redirect to the site's folder and stops time.
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		Application.srcValue = "StayBackMinions.unity3d";
		Application.absoluteURL = "http://www.game-studio.example/minionplayer/staybackminions.unity3d";
		Begin();
		Assert.DoesNotContain("ExternalEval", output.ToString());
		Application.absoluteURL = "http://copies.example/staybackminions.unity3d";
		Begin();
		Assert.Contains("ExternalEval: document.location='http://www.game-studio.example/minionplayer';", output.ToString());
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AnAttackTrailSticksToItsTargetFadesInAndOutAndGoes () {
		Play();
		GameObject target = new GameObject("Target"), trail = new GameObject("Trail");
		trail.AddComponent<TrailRenderer>();
		// The trail follows the target at offset (0, 1, 0). After 0.2 s it is there at alpha 0.5,
		// then it fades and is destroyed by 0.8 s.
		trail.AddComponent<SCR_attackTrail>().startUp(target.transform, new Vector3(0, 1, 0), Color.white, 0.2f, 0.5f);
		target.transform.position = new Vector3(3, 0, 3);
		Assert.Equal(0, trail.GetComponent<TrailRenderer>().material.color.a);
		Run("0.2");
		Assert.Equal("(3.0, 1.0, 3.0)", trail.transform.position.ToString());
		Assert.Equal(0.5f, trail.GetComponent<TrailRenderer>().material.color.a);
		Run("0.4");
		Assert.True(trail.GetComponent<TrailRenderer>().material.color.a < 0.5f);
		Run("0.2");
		Assert.False(trail);
	}

	[Fact]
	public void ABulletIsDestroyedWhenItHitsACollider () {
		Play();
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent<Collider>();
		bullet.AddComponent<BulletBehaviour>();
		bullet.transform.position = new Vector3(5, 0, 5);
		Run("0.1");
		Assert.True(bullet);
		// At (5, 0, 5) the bullet survives. Moved to (0, 0, 1), beside the well's collider at the
		// origin, it is destroyed.
		bullet.transform.position = new Vector3(0, 0, 1);
		Run("0.1");
		Assert.False(bullet);
	}
}
