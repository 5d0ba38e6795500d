// The levels, from the ship's spawn to the end screen.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the flying levels end to end through the text-mode player. Each test builds a fresh Game,
/// loads a level with Game.InLevel, often parks the asteroids far away so they cannot collide, then
/// issues commands such as key, wait, touch or send. It reads back the scene objects, component
/// fields and printed screen. Objects are looked up by tag or name after each command, and a held
/// reference that later compares equal to null shows the object was destroyed. Because the engine
/// state is static, tests run one at a time.
/// </summary>
public class LevelTests
{
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	/// <summary>
	/// The tag list is read once, and each asteroid in it is shot in turn while the others are
	/// parked out of the line of fire; with ship 5 one frame of fire per asteroid is enough to
	/// clear level 1.
	/// </summary>
	static void ShootAll(Game game)
	{
		foreach (GameObject asteroid in Tagged("asteroid"))
		{
			Game.Park("asteroid", asteroid);
			game.ShootDown(asteroid, 1);
		}
	}

	[Fact]
	public void LevelSpawnsTheSelectedShipNamedShipAtTheOrigin()
	{
		// Ships 3 and 6 are checked so the spawned prefab follows the saved selection; the objects
		// listing must hold exactly one tag of the form [shipN], so no second ship is left.
		foreach (int number in new[] { 3, 6 })
		{
			Game game = Game.InLevel(1, number);
			GameObject ship = GameObject.Find("ship");
			Assert.Equal("ship" + number, ship.tag);
			Assert.Equal(0f, ship.transform.position.x);
			Assert.Equal(0f, ship.transform.position.z);
			Assert.Single(Regex.Matches(game.Do("objects"), "\\[ship\\d\\]"));
		}
	}

	[Fact]
	public void KeysTurnThrustReverseAndFire()
	{
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		Rigidbody body = Game.Ship.GetComponent<Rigidbody>();
		// Twenty frames of up thrust must push the ship along z past 5 and clone the booster
		// effect; forty frames of down must then reverse the velocity.
		game.Do("key up 20");
		Assert.True(body.velocity.z > 5f);
		Assert.NotNull(GameObject.Find("boosters(Clone)"));
		game.Do("key down 40");
		Assert.True(body.velocity.z < 0f);
		// Turning left gives a yaw from 180 to 359, a negative angle wrapped by eulerAngles. After
		// five idle frames the angular velocity must be zero and the yaw must hold to two
		// decimals, so the turn does not coast.
		game.Do("key left 10");
		float yaw = Game.Ship.transform.eulerAngles.y;
		Assert.InRange(yaw, 180f, 359f);
		game.Do("wait 5");
		Assert.Equal(Vector3.zero, body.angularVelocity);
		Assert.Equal(yaw, Game.Ship.transform.eulerAngles.y, 2);
		// With ship 1, one frame of space fires exactly one beam.
		game.Do("key space");
		Assert.Single(Tagged("beam"));
	}

	[Fact]
	public void TiltButtonsAndTouchPadsFlyTheShip()
	{
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		Transform ship = Game.Ship.transform;
		// For a returning player saved with XorY 1, a tilt of 0.5 on x turns the ship right, to a
		// yaw from 1 to 179.
		game.Do("tilt 0.5 0");
		game.Do("wait 5");
		Assert.InRange(ship.eulerAngles.y, 1f, 179f);
		game.Do("tilt 0 0");

		// send calls the named method on the buttons object through SendMessage, standing in for
		// the on-screen buttons.
		game.Do("send buttons Fire");
		Assert.Single(Tagged("beam"));
		game.Do("send buttons SpeedUp");
		Assert.True(ship.GetComponent<Rigidbody>().velocity.sqrMagnitude > 0f);
		// The beam from Fire plus those fired while the button is held make three, and after
		// release the count stays at three, so firing stops.
		game.Do("press fireButton");
		game.Do("wait 25");
		game.Do("release fireButton");
		Assert.Equal(3, Tagged("beam").Length);
		game.Do("wait 25");
		Assert.Equal(3, Tagged("beam").Length);

		// A touch at x 680 works the fire pad and fires while held. A touch at x 120 dragged to
		// 160 turns the ship and moves the joystick object's x from 0.15 to 0.2 until it lifts.
		game.Do("touch 1 680 120");
		game.Do("wait 12");
		game.Do("lift 1");
		Assert.True(Tagged("beam").Length > 3);
		float yaw = ship.eulerAngles.y;
		game.Do("touch 2 120 120");
		game.Do("touch 2 160 120");
		Assert.NotEqual(yaw, ship.eulerAngles.y);
		Assert.Equal(0.2f, GameObject.Find("joystick").transform.position.x, 3);
		game.Do("lift 2");
		Assert.Equal(0.15f, GameObject.Find("joystick").transform.position.x, 3);

		// Escape leaves the level for the sections scene.
		game.Do("key escape");
		Assert.Equal("sections", game.Scene);
	}

	[Fact]
	public void TiltUsesTheCalibratedAxis()
	{
		Game game = Game.InLevel(1);
		// XorY 2 switches tilt to the y axis, and the level is reloaded after the change. A tilt
		// on x alone then leaves the yaw at exactly 0, while -0.5 on y turns the ship left, to 181
		// through 359.
		PlayerPrefs.SetInt("XorY", 2);
		Application.LoadLevel("level1");
		game.Do("wait");
		game.Do("tilt 0.5 0");
		game.Do("wait 5");
		Assert.Equal(0f, Game.Ship.transform.eulerAngles.y);
		game.Do("tilt 0 -0.5");
		game.Do("wait 5");
		Assert.InRange(Game.Ship.transform.eulerAngles.y, 181f, 359f);
	}

	[Fact]
	public void EndingATouchShiftsThePadsWatchingLaterTouches()
	{
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		// Touch 1 holds the left pad and touch 2 the fire pad. Lifting touch 1 must shift the fire
		// pad's touch2Watch down to 0, so it keeps following the remaining touch by its new index,
		// fires while that touch is held and stops once it lifts.
		game.Do("touch 1 120 120");
		game.Do("touch 2 680 120");
		game.Do("lift 1");
		Joystick fire = GameObject.Find("firePad").GetComponent<Joystick>();
		Assert.Equal(0, fire.touch2Watch);
		game.Do("wait 12");
		Assert.True(Tagged("beam").Length >= 2);
		game.Do("lift 2");
		int beams = Tagged("beam").Length;
		game.Do("wait 12");
		Assert.Equal(beams, Tagged("beam").Length);
	}

	[Fact]
	public void GunPowersOneToFourFireOneToFourBeamsEveryFifthOfASecond()
	{
		// Indexed by ship number, ships 1, 2, 3 and 5 have gun powers 1, 2, 3 and 4; index 4 is
		// never read. Nine frames of space fire one volley of gunPower beams and three more frames
		// a second, so ship 5 shows 4 beams, then 8.
		int[] gunPower = { 0, 1, 2, 3, 3, 4 };
		foreach (int number in new[] { 1, 2, 3, 5 })
		{
			Game game = Game.InLevel(1, number);
			Game.Park("asteroid");
			Assert.Equal(gunPower[number], Game.Ship.gunPower);
			game.Do("key space 9");
			Assert.Equal(gunPower[number], Tagged("beam").Length);
			game.Do("key space 3");
			Assert.Equal(2 * gunPower[number], Tagged("beam").Length);
		}
	}

	[Fact]
	public void BeamsFlyAheadAndVanishAtTheWorldEdge()
	{
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		// A beam fired from the spawn is between z 40 and 60 after forty frames and gone after 45
		// more; leaving the world must not spawn the tinyExplosion that a hit makes.
		game.Do("key space");
		GameObject beam = Tagged("beam")[0];
		game.Do("wait 40");
		Assert.InRange(beam.transform.position.z, 40f, 60f);
		game.Do("wait 45");
		Assert.True(beam == null);
		Assert.Null(GameObject.Find("tinyExplosion(Clone)"));
	}

	[Fact]
	public void AsteroidBreaksAfterTwoHitsIntoGold()
	{
		// The first beam leaves the asteroid alive with a tinyExplosion. The second destroys it,
		// plays explosion and drops 10 to 19 gold, leaving 7 of the 8 targets the HUD counts at
		// start.
		Game game = Game.InLevel(1);
		GameObject asteroid = Tagged("asteroid")[0];
		Game.Park("asteroid", asteroid);
		game.ShootDown(asteroid, 1);
		Assert.True(asteroid != null);
		Assert.NotNull(GameObject.Find("tinyExplosion(Clone)"));
		string shown = game.ShootDown(asteroid, 1);
		Assert.True(asteroid == null);
		Assert.Contains("sound explosion", shown);
		Assert.InRange(Tagged("gold").Length, 10, 19);
		Assert.Equal(7, Tagged("asteroid").Length);
	}

	[Fact]
	public void EachTargetTakesItsHitsAndBreaksIntoItsPieces()
	{
		// In level 2, ship 1 holding fire for 23 frames must not yet break the rock, but one more
		// frame of fire must, and the rock breaks into exactly 20 gold.
		Game game = Game.InLevel(2);
		GameObject rock = Tagged("asteroid")[0];
		Game.Park("asteroid", rock);
		game.ShootDown(rock, 23);
		Assert.True(rock != null);
		game.ShootDown(rock, 1);
		Assert.True(rock == null);
		Assert.Equal(20, Tagged("gold").Length);

		// In level 3, ship 3 fires three beams a volley. An enemy takes two volleys and splits
		// into 4 miniEnemy objects, and one of those dies to a single volley and leaves 2 or 3
		// gold.
		game = Game.InLevel(3, 3);
		Game.Park("asteroid");
		GameObject enemy = Tagged("asteroid")[0];
		game.ShootDown(enemy, 1);
		Assert.True(enemy != null);
		game.ShootDown(enemy, 1);
		Assert.True(enemy == null);
		GameObject[] minis = Tagged("miniEnemy");
		Assert.Equal(4, minis.Length);
		Game.Park("miniEnemy", minis[0]);
		game.ShootDown(minis[0], 1);
		Assert.Equal(3, Tagged("miniEnemy").Length);
		Assert.InRange(Tagged("gold").Length, 2, 3);
	}

	[Fact]
	public void MiniEnemiesChaseTheShipOnlyOnLevelFour()
	{
		// A mini moved to (40, 0, 40) starts about 56.6 from the origin, where the ship spawned.
		// After 200 frames it must be within 40 of the ship on level 4 but still beyond 50 on
		// level 3.
		foreach (int level in new[] { 3, 4 })
		{
			Game game = Game.InLevel(level, 3);
			Game.Park("asteroid");
			GameObject enemy = Tagged("asteroid")[0];
			game.ShootDown(enemy, 12);
			GameObject mini = Tagged("miniEnemy")[0];
			Game.Park("miniEnemy");
			mini.transform.position = new Vector3(40, 0, 40);
			game.Do("wait 200");
			float distance = Vector3.Distance(mini.transform.position, Game.Ship.transform.position);
			if (level == 4) Assert.True(distance < 40f);
			else Assert.True(distance > 50f);
		}
	}

	[Fact]
	public void BigEnemyComesAtSixteenSecondsChasesFiresAndDiesAfterSixtyHits()
	{
		// With ship 5 on level 4, no big_enemy exists after 785 more frames, one exists after 5
		// more, and it must close on the ship over the next 20 frames.
		Game game = Game.InLevel(4, 5);
		Game.Park("asteroid");
		game.Do("wait 785");
		Assert.Empty(Tagged("big_enemy"));
		game.Do("wait 5");
		GameObject big = Tagged("big_enemy").Single();
		float distance = Vector3.Distance(big.transform.position, Game.Ship.transform.position);
		string shown = game.Do("wait 20");
		Assert.True(Vector3.Distance(big.transform.position, Game.Ship.transform.position) < distance);

		// Drag 50 makes the stub scale velocity by 1 - 50 * deltaTime, clamped at 0, which all but
		// halts the big enemy so beams keep landing. It must hit the ship back (shipHit) and
		// survive the first burst, then die within 12 more frames of fire, leaving a bigExplosion;
		// a new one must appear within 750 frames.
		big.GetComponent<Rigidbody>().drag = 50;
		shown += game.ShootDown(big, 1) + game.Do("key space 133") + game.Do("wait 10");
		Assert.Contains("sound shipHit", shown);
		Assert.True(big != null);
		game.ShootDown(big, 12);
		Assert.True(big == null);
		Assert.NotNull(GameObject.Find("bigExplosion(Clone)"));
		game.Do("wait 750");
		Assert.Single(Tagged("big_enemy"));
	}

	[Fact]
	public void GoldLinesAheadAndPickupCountsWithASound()
	{
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		// Sending crateGolds after 200 frames lines five gold up at z 2, 4, 6, 8 and 10. Fifty
		// frames of thrust fly through all of them, playing coin five times and showing 5 in the
		// gold box.
		game.Do("wait 200");
		game.Do("send scripts crateGolds");
		float[] z = Tagged("gold").Select(g => g.transform.position.z).OrderBy(v => v).ToArray();
		Assert.Equal(new float[] { 2, 4, 6, 8, 10 }, z.Select(v => (float)System.Math.Round(v, 2)));
		string shown = game.Do("key up 50");
		Assert.Empty(Tagged("gold"));
		Assert.Equal(5, Regex.Matches(shown, "sound coin").Count);
		Assert.Contains("box (220, 10, 60, 60) \"5\"", shown);
	}

	[Fact]
	public void WorldEdgesWrapTheShipToTheOppositeSide()
	{
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		Transform ship = Game.Ship.transform;
		(Vector3 at, Vector3 to)[] wraps =
		{
			(new Vector3(5, 0, 97.5f), new Vector3(5, 0, -80)), (new Vector3(5, 0, -97.5f), new Vector3(5, 0, 80)),
			(new Vector3(-97.5f, 0, 5), new Vector3(80, 0, 5)), (new Vector3(97.5f, 0, 5), new Vector3(-80, 0, 5)),
		};
		// Each pair is a spot just past an edge at ±97.5 and where one frame must put the ship: at
		// -80 or 80 on the far side, with the other coordinate unchanged. Printed forms are
		// compared instead of exact floats.
		foreach ((Vector3 at, Vector3 to) in wraps)
		{
			ship.position = at;
			game.Do("wait");
			Assert.Equal(to.ToString(), ship.position.ToString());
		}
	}

	[Fact]
	public void CollisionsAndEnemyBeamsCostLivesWithAFlash()
	{
		// After 200 frames the creation shield is off. Each enemy beam cloned onto the ship shows
		// hitFlash on that frame and plays shipHit once; lives read 3 after the first two hits and
		// 2 after the third. An asteroid moved onto the ship then takes lives to 1 and is
		// destroyed with a shipExplosion.
		Game game = Game.InLevel(4, 5);
		Game.Park("asteroid");
		game.Do("wait 200");
		GameObject beamPrefab = GameObject.Find("scripts").GetComponent<bigEnemyCreator>().bigEnemy.GetComponent<BigEnemy>().beamPrefab;
		string shown = "";
		for (int i = 0; i < 3; i++)
		{
			Object.Instantiate(beamPrefab, Game.Ship.transform.position, Quaternion.identity);
			string frame = game.Do("wait");
			Assert.Contains("texture (0, 0, 800, 480) hitFlash", frame);
			Assert.Equal(i < 2 ? 3 : 2, Game.Hud.lifeLeft);
			shown += frame + game.Do("wait 12");
		}
		Assert.Equal(3, Regex.Matches(shown, "sound shipHit").Count);
		game.Do("wait 200");
		GameObject enemy = Tagged("asteroid")[0];
		enemy.transform.position = Game.Ship.transform.position;
		game.Do("wait");
		Assert.Equal(1, Game.Hud.lifeLeft);
		Assert.True(enemy == null);
		Assert.NotNull(GameObject.Find("shipExplosion(Clone)"));
	}

	[Fact]
	public void CreationShieldIgnoresHitsForFourSeconds()
	{
		// An asteroid placed at the origin overlaps the newly spawned ship, yet no life is lost
		// and the asteroid survives while isOnCration is set; 190 frames later it is cleared.
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		GameObject asteroid = Tagged("asteroid")[0];
		asteroid.transform.position = Vector3.zero;
		game.Do("wait");
		Assert.Equal(3, Game.Hud.lifeLeft);
		Assert.True(asteroid != null);
		Assert.True(Game.Ship.isOnCration);
		game.Do("wait 190");
		Assert.False(Game.Ship.isOnCration);
	}

	[Fact]
	public void HudShowsTargetsGoldLivesCountdownAndCreationTimer()
	{
		// At start the HUD shows 8 targets, 0 gold, three life icons, a 01:00 countdown and the
		// creation timer's 3 in the top-half label. After 1000 frames the clock reads 00:43 and
		// that label is gone.
		Game game = Game.InLevel(1);
		Assert.Contains("label (80, 10, 60, 60) \"8\"", game.screen);
		Assert.Contains("box (220, 10, 60, 60) \"0\"", game.screen);
		Assert.Equal(3, Regex.Matches(game.screen, "lifeIcon").Count);
		Assert.Contains("\"01:00\"", game.screen);
		Assert.Contains("label (0, 0, 800, 240) \"3\"", game.screen);
		game.Do("wait 1000");
		Assert.Contains("\"00:43\"", game.screen);
		Assert.DoesNotContain("label (0, 0, 800, 240)", game.screen);
	}

	[Fact]
	public void RoundEndsWithLivesBelowZeroNoTargetsOrTimeOut()
	{
		// Three ways end a round. Four asteroid rams, each after 200 frames so the shield has
		// lapsed, give Game Over. ShootAll with ship 5 clears every target for Level Completed.
		// Left alone, the timer ends the round after 3200 further frames but within 60 more.
		Game game = Game.InLevel(1);
		Game.Park("asteroid");
		for (int i = 0; i < 4; i++)
		{
			game.Do("wait 200");
			Tagged("asteroid")[0].transform.position = Game.Ship.transform.position;
			game.Do("wait 2");
		}
		Assert.True(Game.Ship.isGameOver);
		Assert.Contains("\"Game Over\"", game.screen);

		game = Game.InLevel(1, 5);
		ShootAll(game);
		Assert.True(Game.Ship.isGameOver);
		Assert.Contains("\"Level Completed\"", game.screen);

		game = Game.InLevel(1);
		Game.Park("asteroid");
		game.Do("wait 3200");
		Assert.False(Game.Ship.isGameOver);
		game.Do("wait 60");
		Assert.True(Game.Ship.isGameOver);
		Assert.Contains("\"Game Over\"", game.screen);
	}

	[Fact]
	public void EndScreenAddsTheScoreAndOffersToDoubleIt()
	{
		// The score is 8 targets at 20 each, the time part shown as seconds times 5, and a 100
		// bonus; with a time part of 150 the subtotal is 160 + 150 + 100 = 410, added to the 1000
		// saved gold. WATCH plays a rewardedVideo ad and adds the subtotal a second time. A replay
		// left to time out, then declined, scores 0 time and no bonus.
		Game game = Game.InLevel(1, 5);
		ShootAll(game);
		game.Do("wait 100");
		string time = Regex.Match(game.screen, "\"(\\d+) X 5 = (\\d+)\"").Groups[2].Value;
		int subTotal = 160 + int.Parse(time) + 100;
		Assert.Contains("\"8 X 20 = 160\"", game.screen);
		Assert.Contains("\"Bonus\"", game.screen);
		Assert.Contains("\"1000 + " + subTotal + "\"", game.screen);
		Assert.Equal(1000 + subTotal, PlayerPrefs.GetInt("totalGolds"));
		Assert.Contains("\"Would you like to double your gains?\"", game.screen);
		Assert.Contains("ad rewardedVideo", game.Click("WATCH"));
		game.Do("wait 100");
		Assert.Contains("\"" + subTotal + " + " + subTotal + "\"", game.screen);
		Assert.Equal(1000 + 2 * subTotal, PlayerPrefs.GetInt("totalGolds"));
		game.Click("Replay");
		Assert.Equal("level1", game.Scene);
		Assert.Contains("\"01:00\"", game.screen);
		game.Do("wait 3400");
		game.Click("DONT WANT");
		Assert.Contains("\"0 X 5 = 0\"", game.screen);
		Assert.DoesNotContain("\"Bonus\"", game.screen);
		game.Click("Main");
		Assert.Equal("entrance", game.Scene);
	}

	[Fact]
	public void EffectsRemoveThemselvesAfterTheirTime()
	{
		Game game = Game.InLevel(1);
		// The boosters effect spawned by one frame of thrust still exists 4 frames later and is
		// gone by 6.
		game.Do("key up");
		GameObject boosters = GameObject.Find("boosters(Clone)");
		game.Do("wait 4");
		Assert.True(boosters != null);
		game.Do("wait 2");
		Assert.True(boosters == null);
	}

	[Fact]
	public void GetOrAddComponentReturnsTheOneThereOrAddsOne()
	{
		// GetOrAddComponent returns the ship's existing Rigidbody itself, and for a TextMesh the
		// ship lacks it adds one that GetComponent then finds.
		Game.InLevel(1);
		Ship ship = Game.Ship;
		Assert.Same(ship.GetComponent<Rigidbody>(), ship.GetOrAddComponent<Rigidbody>());
		Assert.Null(ship.GetComponent<TextMesh>());
		TextMesh added = ship.GetOrAddComponent<TextMesh>();
		Assert.Same(added, ship.GetComponent<TextMesh>());
	}
}
