// The entrance, the main menu, the menu music, calibration, how to play and the labels' language.
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstRunSeedsProgressAndSendsToCalibration()
	{
		// A bare Game with no Returning setup counts as a first run, so the test expects the
		// calibration scene rather than the entrance.
		Game game = new Game();
		Assert.Equal("calibration", game.Scene);
		Assert.Contains("\"Tile Your Device to Move the Ship!\"", game.screen);
		// Comparing IndexOf positions checks draw order: the background must come before the
		// prompt in the screen text, so the prompt is drawn over it.
		Assert.True(game.screen.IndexOf("calibrationBackground") < game.screen.IndexOf("Tile Your Device"));
		// Select(PlayerPrefs.GetInt) maps each key to its stored int, so the expected values line
		// up by position with the key names; for example, totalGolds is 1000 and XorY is 0.
		Assert.Equal(new[] { 1, 1000, 1, 1, 0 }, new[] { "selectedShip", "totalGolds", "shipNumber", "levelNumber", "XorY" }.Select(PlayerPrefs.GetInt));
	}

	[Fact]
	public void LaterStartKeepsProgressAndStaysOnEntrance()
	{
		// Returning seeds earlier progress, and the test checks that startup keeps the given gold
		// and ship count instead of resetting them to first-run values.
		Game game = Game.Returning(gold: 4321, ships: 3);
		Assert.Equal("entrance", game.Scene);
		Assert.Equal(4321, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(3, PlayerPrefs.GetInt("shipNumber"));
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScenesAndTheCameraDrifts()
	{
		Game game = Game.Returning();
		Transform camera = GameObject.Find("Main Camera").transform;
		Vector3 position = camera.position;
		float yaw = camera.eulerAngles.y;
		// Drift is detected only by change: after ten waits, both the camera's z position and its
		// yaw must differ, whatever their speed or direction.
		game.Do("wait 10");
		Assert.NotEqual(position.z, camera.position.z);
		Assert.NotEqual(yaw, camera.eulerAngles.y);
		Assert.Contains("texture (0, 0, 800, 480) entranceBackground", game.screen);
		foreach ((string button, string scene) in new[] { ("Play Game", "shipselect"), ("How To Play?", "howto_mobile"), ("Calibration", "calibration") })
		{
			game.Click(button);
			Assert.Equal(scene, game.Scene);
			// Each button leaves the entrance, so the loop reloads it and waits once before the
			// next click.
			Application.LoadLevel("entrance");
			game.Do("wait");
		}
		// Exit is checked last because it sets Engine.quit instead of loading a scene.
		game.Click("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuMusicLivesOnOnceAndStopsInALevel()
	{
		Game game = Game.Returning();
		// The reference is kept so the test can later prove that the same object survived the trip
		// to how-to and back.
		GameObject music = GameObject.Find("_backgroundmusic");
		game.Click("How To Play?");
		game.Click(" Main");
		game.Do("wait");
		// Multiline makes ^ match at every line of the object listing, so Assert.Single fails if a
		// second music object exists.
		Assert.Single(Regex.Matches(game.Do("objects"), "^_backgroundmusic ", RegexOptions.Multiline));
		Assert.True(music == GameObject.Find("_backgroundmusic"));
		game.Click("Play Game");
		game.Click("  Play");
		// This click on the level select opens level 1, the same coordinates ShopTests uses.
		game.Do("click 160 240");
		Assert.Equal("level1", game.Scene);
		Assert.Null(GameObject.Find("_backgroundmusic"));
	}

	[Fact]
	public void CalibrationVotesForTheXAxisAndOpensTheEntrance()
	{
		Game game = new Game();
		game.Do("tilt 0.3 0.8");
		game.Do("wait 5");
		// After one tilt the label shows 3, and three more tilts flipping the sign of the first
		// value complete calibration.
		Assert.Contains("label (266, 160, 266, 160) \" 3\"", game.screen);
		for (int i = 0; i < 3; i++)
		{
			game.Do(i % 2 == 0 ? "tilt -0.3 0.8" : "tilt 0.3 0.8");
			game.Do("wait 8");
		}
		Assert.Contains("\"Calibrated\"", game.screen);
		Assert.Contains("sound explosion", game.screen);
		Assert.Equal(1, PlayerPrefs.GetInt("XorY"));
		// The scene change falls between 190 and 200 wait steps after the Calibrated message.
		game.Do("wait 190");
		Assert.Equal("calibration", game.Scene);
		game.Do("wait 10");
		Assert.Equal("entrance", game.Scene);
	}

	[Fact]
	public void CalibrationOnTheYAxisSavesTwoAndATieRestarts()
	{
		Game game = new Game();
		// Here the second value alternates in sign while the first stays at 0.8, so XorY is saved
		// as 2.
		foreach (string tilt in new[] { "0.8 0.3", "0.8 -0.3", "0.8 0.3", "0.8 -0.3" })
		{
			game.Do("tilt " + tilt);
			game.Do("wait 8");
		}
		Assert.Equal(2, PlayerPrefs.GetInt("XorY"));

		game = new Game();
		// Key presses drive the second run; after right, left, right the label shows 1, and one
		// more left leaves the scene on calibration with no Calibrated text and XorY still 0.
		game.Do("key right 13");
		game.Do("key left 26");
		game.Do("key right 26");
		Assert.Contains("\" 1\"", game.screen);
		game.Do("key left 26");
		game.Do("wait");
		Assert.Equal("calibration", game.Scene);
		Assert.DoesNotContain("Calibrated", game.screen);
		Assert.Equal(0, PlayerPrefs.GetInt("XorY"));
	}

	[Fact]
	public void LeavingCalibrationEarlySavesOne()
	{
		Game game = new Game();
		// Leaving before any tilt stores 1, the value the X-axis run also stores.
		game.Click(" Main");
		Assert.Equal("entrance", game.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("XorY"));
	}

	[Fact]
	public void HowToPlayFlipsPagesAndGoesBack()
	{
		Game game = Game.Returning();
		game.Click("How To Play?");
		Assert.Contains("texture (0, 0, 800, 480) howTo1", game.screen);
		game.Click("  Next");
		Assert.Contains("texture (0, 0, 800, 480) howTo2", game.screen);
		game.Click("  Next");
		// Two Next clicks return to howTo1, so the pages wrap around.
		Assert.Contains("texture (0, 0, 800, 480) howTo1", game.screen);
		game.Click(" Main");
		Assert.Equal("entrance", game.Scene);
	}

	[Theory]
	[InlineData("de-DE", "Wie man spielt?", "Beenden")]
	[InlineData("zh-CN", "如何玩？", "退出")]
	[InlineData("", "How To Play?", "Exit")]
	[InlineData("sw-KE", "How To Play?", "Exit")]
	public void LabelsFollowTheDeviceLanguageWithEnglishOtherwise(string culture, string howTo, string exit)
	{
		// CurrentUICulture is shared by the whole process, so it is restored in finally to keep
		// other tests from running in the wrong language.
		CultureInfo before = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		try
		{
			Game game = Game.Returning();
			Assert.Contains("\"" + howTo + "\"", game.screen);
			Assert.Contains("\"" + exit + "\"", game.screen);
		}
		finally { CultureInfo.CurrentUICulture = before; }
	}
}
