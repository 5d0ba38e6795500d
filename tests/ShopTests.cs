// The ship shop, the level select and the rewarded video.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Screen coordinates for controls without a label: the shop's right and left arrows, and the
	/// gold offer button used in both scenes.
	/// </summary>
	const string Right = "click 776 250", Left = "click 24 250", AdButton = "click 544 248";

	/// <summary>
	/// Opens ship select from a returning save, where ships is the count of ships already unlocked.
	/// </summary>
	static Game Shop(int gold, int ships = 1)
	{
		Game game = Game.Returning(gold: gold, ships: ships);
		game.Click("Play Game");
		return game;
	}

	/// <summary>
	/// Goes one scene further, to the level select; levels is the count of levels already unlocked.
	/// </summary>
	static Game Sections(int gold, int levels = 1)
	{
		Game game = Game.Returning(gold: gold, levels: levels);
		game.Click("Play Game");
		game.Click("  Play");
		return game;
	}

	[Fact]
	public void ShopBrowsesShipsAndBuysSelectsAndLeaves()
	{
		Game game = Shop(5000);
		// The i marks are stat bars: ship 1 shows five for handling and two for gun power, and
		// ship 2 shows six and four.
		Assert.Contains("\" Handling > i i i i i \"", game.screen);
		Assert.Contains("\"i i < Gun Power\"", game.screen);
		Assert.Contains("text3d \"Selected\"", game.screen);
		game.Do(Right);
		Assert.Contains("\" Handling > i i i i i i \"", game.screen);
		Assert.Contains("\"i i i i < Gun Power\"", game.screen);
		// An unowned ship shows its price as 3D text, where the owned, selected ship shows
		// Selected.
		Assert.Contains("text3d \"2000\"", game.screen);
		Transform camera = GameObject.Find("Main Camera").transform;
		// Right also retargets the camera's FallowShip, and after 100 waits its x is between 18
		// and 22.
		Assert.Equal("ship2", camera.GetComponent<FallowShip>().targetShipName);
		game.Do("wait 100");
		Assert.InRange(camera.position.x, 18f, 22f);

		game.Click("Unlock");
		Assert.Contains("\"Ship 2\"", game.screen);
		game.Click("<OK>");
		// 5000 minus the 2000 price leaves 3000, and the bought ship becomes both owned and
		// selected.
		Assert.Equal(3000, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(2, PlayerPrefs.GetInt("shipNumber"));
		Assert.Equal(2, PlayerPrefs.GetInt("selectedShip"));
		Assert.Contains("text3d \"Selected\"", game.screen);

		game.Do(Left);
		// The owned but unselected ship 1 shows empty 3D text until Select is clicked.
		Assert.Contains("text3d \"\"", game.screen);
		game.Click("Select");
		Assert.Equal(1, PlayerPrefs.GetInt("selectedShip"));
		game.Click("  Play");
		Assert.Equal("sections", game.Scene);
		game.Click(" Back");
		game.Click(" Main");
		Assert.Equal("entrance", game.Scene);
	}

	[Fact]
	public void ShipPurchaseNeedsTheGoldAndUnlocksTheShipsBelow()
	{
		Game game = Shop(1000);
		game.Do(Right);
		game.Click("Unlock");
		Assert.Contains("\"More Golds Needed!\"", game.screen);
		game.Click("<OK>");
		Assert.Equal(1000, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(1, PlayerPrefs.GetInt("shipNumber"));
		Assert.Contains("\"Unlock\"", game.screen);

		game = Shop(4500);
		game.Do(Right);
		game.Do(Right);
		game.Click("Unlock");
		game.Click("<OK>");
		// Ship 3 costs 4000, since 4500 leaves 500, and owning it also makes ship 2 show Select
		// instead of Unlock.
		Assert.Equal(500, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(3, PlayerPrefs.GetInt("shipNumber"));
		game.Do(Left);
		Assert.Contains("\"Select\"", game.screen);
		Assert.DoesNotContain("\"Unlock\"", game.screen);

		// Gold that arrives while a refused unlock is open buys nothing on OK.
		game = Shop(1900);
		game.Do(Right);
		game.Click("Unlock");
		game.Do(AdButton);
		game.Click("WATCH");
		game.Click("Unlock");
		game.Do("wait 50");
		game.Click("<OK>");
		// 1900 falls short of 2000; the offer raises it to 2100, yet OK on the refusal leaves ship
		// count and selection at 1.
		Assert.Equal(2100, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(1, PlayerPrefs.GetInt("shipNumber"));
		Assert.Equal(1, PlayerPrefs.GetInt("selectedShip"));
	}

	[Fact]
	public void LevelSelectOpensUnlocksAndGoesBack()
	{
		Game game = Sections(3000);
		// Level 2's button sits at x 320 and costs 2500, so 3000 leaves 500; after that the price
		// is gone and the same click starts level2.
		Assert.Contains("button (248, 96, 144, 297.6) \"2500\"", game.screen);
		game.Do("click 320 240");
		Assert.Contains("\"Level 2\"", game.screen);
		game.Click("<OK>");
		Assert.Equal(500, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelNumber"));
		Assert.DoesNotContain("\"2500\"", game.screen);
		game.Do("click 320 240");
		Assert.Equal("level2", game.Scene);

		game = Sections(0);
		game.Do("click 160 240");
		Assert.Equal("level1", game.Scene);
		game = Sections(0);
		game.Click(" Back");
		Assert.Equal("shipselect", game.Scene);
	}

	[Fact]
	public void LevelUnlockNeedsTheGoldAndOpensTheLevelsBelow()
	{
		Game game = Sections(4000);
		// Level 3 at x 480 costs more than 4000; level 4 at x 640 leaves 500 of 8000, so it costs
		// 7500, and owning it opens level 3.
		game.Do("click 480 240");
		Assert.Contains("\"More Golds Needed!\"", game.screen);
		game.Click("<OK>");
		Assert.Equal(4000, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelNumber"));

		game = Sections(8000);
		game.Do("click 640 240");
		game.Click("<OK>");
		Assert.Equal(500, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(4, PlayerPrefs.GetInt("levelNumber"));
		game.Do("click 480 240");
		Assert.Equal("level3", game.Scene);

		game = Sections(2400);
		game.Do("click 320 240");
		game.Do(AdButton);
		game.Click("WATCH");
		game.Do("click 320 240");
		game.Do("wait 50");
		game.Click("<OK>");
		// 2400 is short of 2500, and the offer's 200 brings it to 2600, but OK on the refusal
		// unlocks nothing.
		Assert.Equal(2600, PlayerPrefs.GetInt("totalGolds"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelNumber"));
	}

	[Fact]
	public void RewardedVideoPaysTwoHundredGoldInBothScenes()
	{
		Game shop = Shop(1000);
		shop.Do(Right);
		shop.Click("Unlock");
		Game sections = null;
		foreach (bool inShop in new[] { true, false })
		{
			// Sections runs only on the second pass, after the shop pass finishes, and the second
			// pass again ends at 1200, so it starts from 1000.
			Game game = inShop ? shop : sections = Sections(1000);
			if (!inShop) game.Do("click 320 240");
			game.Do(AdButton);
			Assert.Contains("\"Do you need some golds?\"", game.screen);
			string shown = game.Click("WATCH");
			Assert.Contains("ad rewardedVideo", shown);
			shown += game.Do("wait 10");
			// After 10 waits the gold is partway paid; after 50 it is exactly 1200, and 20 coin
			// sounds for 200 gold means 10 gold per sound.
			Assert.InRange(PlayerPrefs.GetInt("totalGolds"), 1010, 1190);
			shown += game.Do("wait 40");
			Assert.Equal(1200, PlayerPrefs.GetInt("totalGolds"));
			Assert.Equal(20, Regex.Matches(shown, "sound coin").Count);
			Assert.DoesNotContain("Do you need some golds?", game.screen);
		}
	}

	[Fact]
	public void DontWantClosesTheOfferWithoutPaying()
	{
		Game game = Sections(1000);
		game.Do("click 320 240");
		game.Do(AdButton);
		// Declining closes the offer and the refusal under it, and waiting afterwards pays
		// nothing.
		game.Click("DONT WANT");
		game.Do("wait 50");
		Assert.DoesNotContain("Do you need some golds?", game.screen);
		Assert.DoesNotContain("More Golds Needed!", game.screen);
		Assert.Equal(1000, PlayerPrefs.GetInt("totalGolds"));
	}
}
