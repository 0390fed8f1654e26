/*
 * Tests the OnGUI menu by building the level with Player.ongui set and reading the page from
 * GUI.shown, which Page joins with " | " the same way Show does. The constructor sets a 1024 by
 * 768 screen before each test. The size test changes the screen before each Begin, and the other
 * tests go through the shared Level helpers.
 */
using UnityEngine;
using Xunit;
using static Level;

// The OnGUI menu, in the level the player starts with `ongui`.
public class GameMenuTests {
	public GameMenuTests () {
		Player.ongui = true;
		Screen.width = 1024;
		Screen.height = 768;
	}

	static string Page () { return string.Join(" | ", GUI.shown); }

	static GameMenu Menu () { return (GameMenu) Player.level.GetComponent(typeof(GameMenu)); }

	[Fact]
	public void StartPicksTheSkinAndMenuSizeByTheScreenSize () {
		// Each tuple is width, height, expected skin name and menuHeight. For example, 1024 by 768
		// expects LSkin and 700. 900 by 300 gets XSSkin while 639 by 900 gets SSkin, so height
		// also decides the size.
		var sizes = new[] { (319, 900, "XXSSkin", 180), (900, 300, "XSSkin", 230), (639, 900, "SSkin", 300), (1000, 700, "MSkin", 460), (1024, 768, "LSkin", 700), (1920, 1200, "XLSkin", 900), (2560, 1440, "XXLSkin", 1000) };
		foreach (var (width, height, skin, menuHeight) in sizes) {
			Screen.width = width;
			Screen.height = height;
			Begin();
			Assert.Equal(skin, GUI.skin.name);
			Assert.Equal(menuHeight, Menu().menuHeight);
		}
	}

	[Fact]
	public void PlayButtonsChooseTheCameraAndEscapePausesAfterTheBeginning () {
		Begin();
		// Before play starts, escape leaves time stopped and the start page up.
		Run("escape");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Play Classic Cam | Play Fixed Cam | Options | How To Play | Credits | High Score - ", Page());
		Run("Play Fixed Cam");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Camera.main.gameObject.GetComponent<AlternateCameraScript>().enabled);
		Assert.False(Player.character.gameObject.GetComponent<ThirdPersonCamera>().enabled);
		Assert.Contains("menus: Controls\n", Player.Show());
		// One second of play comes first, so escape pauses on the in-game page, which offers
		// Continue and Restart instead of the camera choices.
		Run("1", "escape");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("Continue | Options | How To Play | Credits | Restart | High Score - ", Page());
		Run("escape");
		Assert.Equal(1, Time.timeScale);
		Begin();
		Run("Play Classic Cam");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Player.character.gameObject.GetComponent<ThirdPersonCamera>().enabled);
	}

	[Fact]
	public void OptionsSetTheVolumeAndTheQualityWithinUnitysLevels () {
		Begin();
		Run("Options", "slider 0.5");
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.StartsWith("Audio | Graphics | Volume | slider ", Page());
		Run("Graphics", "Increase", "Increase", "Increase", "Increase", "Increase", "Increase");
		Assert.Equal("Audio | Graphics | Fantastic | Decrease | Increase | Back", Page());
		Run("Decrease");
		Assert.Contains("| Beautiful |", Page());
		Run("Decrease", "Decrease", "Decrease", "Decrease", "Decrease", "Decrease");
		Assert.Contains("| Fastest |", Page());
		Run("Back");
		Assert.StartsWith("Play Classic Cam", Page());
		Run("Options", "escape");
		Assert.StartsWith("Play Classic Cam", Page());
	}

	[Fact]
	public void HowToPlayAndCreditsListTheirLinesAndIcons () {
		Begin();
		Run("How To Play");
		Assert.Equal(string.Join(" | ", Menu().howToPlays) + " | Poison imp icon | Hell minion icon | Back", Page());
		Run("Back", "Credits");
		Assert.Equal(string.Join(" | ", Menu().credits) + " | Bluefield Games logo | Back", Page());
		Run("Back");
		Assert.StartsWith("Play Classic Cam", Page());
	}

	[Fact]
	public void AMinionAtTheWellEndsTheGameOnTheMainPage () {
		PlayerPrefs.SetInt("highscore", 0);
		Play();
		Player.level.minionsKilled = 5;
		// A type 0 minion placed at (1, 1), next to the well at the origin, ends the game within
		// half a second. The page shows the preset 5 kills as the high score.
		Spawn(0, 1, 1);
		Run("0.5");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("<size=32>The well is toxic!</size> | Restart | High Score - 5", Page());
		Run("escape");
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("<size=32>The well is toxic!</size>", Page());
		GameMenu ended = Menu();
		Run("Restart");
		// Restart rebuilds the level, so Menu then returns a different GameMenu component.
		Assert.NotSame(ended, Menu());
		Assert.StartsWith("Play Classic Cam | Play Fixed Cam", Page());
	}
}
