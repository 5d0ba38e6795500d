// Starts the game as the example does, on a progress file of the tests' own, and drives the
// text-mode player.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
	public static readonly string File = Path.Combine(Path.GetTempPath(), "space-shooter-tests-" + System.Environment.ProcessId + ".txt");
	readonly Player player = new Player();
	public string screen;

	public Game(params (string key, int value)[] saved)
	{
		System.IO.File.Delete(File);
		PlayerPrefs.file = File;
		foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
		Scenes.Start(File);
		screen = player.Start();
	}

	// A player who has calibrated before.
	public static Game Returning(int gold = 1000, int ships = 1, int levels = 1, int selected = 1)
	{
		return new Game(("selectedShip", selected), ("totalGolds", gold), ("shipNumber", ships), ("levelNumber", levels), ("XorY", 1));
	}

	public static Game InLevel(int level, int ship = 1)
	{
		Game game = Returning(selected: ship, ships: 5, levels: 4);
		Application.LoadLevel("level" + level);
		game.Do("wait 11");
		return game;
	}

	public string Do(string command) { return screen = player.Do(command); }

	// Clicks the middle of the first button drawn with this text.
	public string Click(string text)
	{
		string line = Engine.drawn.First(l => l.StartsWith("button (") && l.EndsWith(") \"" + text + "\""));
		float[] r = line.Substring(8, line.IndexOf(')') - 8).Split(", ").Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		return Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r[0] + r[2] / 2, r[1] + r[3] / 2));
	}

	public string Scene { get { return Application.loadedLevelName; } }
	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
	public static Ship Ship { get { return GameObject.Find("ship").GetComponent<Ship>(); } }
	public static guiController Hud { get { return GameObject.Find("scripts").GetComponent<guiController>(); } }

	// Moves every object with the tag but the kept ones far out of the way and holds them still.
	public static void Park(string tag, params GameObject[] kept)
	{
		GameObject[] all = GameObject.FindGameObjectsWithTag(tag);
		for (int i = 0; i < all.Length; i++)
			if (System.Array.IndexOf(kept, all[i]) < 0)
			{
				all[i].transform.position = new Vector3(-80 + 5 * i, 0, -80);
				all[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
	}

	// Holds a target still in front of the ship and fires for the given frames.
	public string ShootDown(GameObject target, int frames)
	{
		Transform ship = Ship.transform;
		target.transform.position = ship.position + ship.forward * 8;
		target.GetComponent<Rigidbody>().velocity = Vector3.zero;
		return Do("key space " + frames) + Do("wait 10");
	}
}
