/*
 * The scenes of the game, built from the real scripts, as the editor's scene files would place
 * them. Textures and clips are blank placeholders with names.
 */
using UnityEngine;

/// <summary>
/// Holds one builder per scene. Start registers them with Engine, and each builder runs when
/// Engine.Load asks for its scene, creating objects and filling the public fields of the game's
/// components. Objects made by Engine.Prefab stay out of the running scene and serve as templates
/// for the scripts to copy.
/// </summary>
public static class Scenes
{
	// Per ship number 1 to 6: thrust, turn power and gun power.
	static readonly float[] thrust = { 0, 30, 40, 50, 60, 70, 80 };
	/// <summary>
	/// Index 0 is unused so that a ship number indexes all three arrays directly: ship 3 gets
	/// thrust 50, turn power 120 and gun power 3.
	/// </summary>
	static readonly float[] turn = { 0, 80, 100, 120, 140, 160, 180 };
	static readonly int[] guns = { 0, 1, 2, 3, 3, 4, 4 };

	/// <summary>
	/// Reset comes first, so a second Start drops the old objects and scene list before the
	/// progress file is read. The registration order fixes each scene's index for
	/// Application.LoadLevel(int): entrance is 0, sections is 4, and level1 to level4 are 5 to 8.
	/// </summary>
	public static void Start(string progressFile)
	{
		Engine.Reset();
		PlayerPrefs.file = progressFile;
		Engine.AddScene("entrance", Entrance);
		Engine.AddScene("calibration", Calibration);
		Engine.AddScene("howto_mobile", HowTo);
		Engine.AddScene("shipselect", ShipSelect);
		Engine.AddScene("sections", Sections);
		for (int i = 1; i <= 4; i++)
		{
			// Each pass needs its own copy, because every lambda would otherwise capture the
			// single loop variable and build Level(5) once the loop has ended.
			int level = i;
			Engine.AddScene("level" + level, () => Level(level));
		}
		// Builds the entrance at once, before the first frame runs.
		Engine.Load("entrance");
	}

	static Texture2D Tex(string name) { return new Texture2D(name); }
	static AudioClip Clip(string name) { return new AudioClip(name); }

	/// <summary>
	/// Creates a live scene object with the given tag and world position; every scene object built
	/// here goes through this helper.
	/// </summary>
	static GameObject Obj(string name, string tag, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// The position is set while the object has no parent, and the parent is attached afterwards.
	/// The yaw goes into localRotation, so it turns the child about y relative to its parent; a yaw
	/// of 180 makes the child face back along the parent's z axis.
	/// </summary>
	static GameObject Child(GameObject parent, string name, string tag, Vector3 local, float yaw)
	{
		GameObject go = Obj(name, tag, local);
		go.transform.parent = parent.transform;
		go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		return go;
	}

	/// <summary>
	/// Camera.main searches for the MainCamera tag, and each scene builder calls this exactly once.
	/// </summary>
	static GameObject Camera()
	{
		GameObject cam = Obj("Main Camera", "MainCamera", new Vector3(0, 10, -20));
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>
	/// The effect prefab carries destroyInSec with totalTimeToDestroy set to the given seconds;
	/// Engine.Clone copies that public field into each instance.
	/// </summary>
	static GameObject Effect(string name, float seconds)
	{
		GameObject effect = Engine.Prefab(name);
		effect.AddComponent<destroyInSec>().totalTimeToDestroy = seconds;
		return effect;
	}

	/// <summary>
	/// Adds a Rigidbody and a sphere collider of the given radius to an existing object and returns
	/// the same object, so calls can nest as in Body(Obj(...), 1).
	/// </summary>
	static GameObject Body(GameObject go, float radius)
	{
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().radius = radius;
		return go;
	}

	static void Entrance()
	{
		GameObject cam = Camera();
		cam.AddComponent<Rigidbody>();
		cam.AddComponent<entranceCameraMover>();
		GameObject music = new GameObject("_backgroundmusic");
		music.AddComponent<AudioSource>().clip = Clip("menuMusic");
		music.AddComponent<MyUnitySingleton>();
		GameObject menu = new GameObject("menu");
		menu.AddComponent<entranceFirstUseControl>();
		menu.AddComponent<entranceButtons>().backGround = Tex("entranceBackground");
	}

	/// <summary>
	/// Builds a ship with a unit collider, a look-at point 30 units along z, and two unit-radius
	/// targets at x = -14 and x = 14.
	/// </summary>
	static void Calibration()
	{
		Camera();
		GameObject ship = Obj("calibrationShip", "Untagged", Vector3.zero);
		ship.AddComponent<SphereCollider>().radius = 1;
		caliration c = ship.AddComponent<caliration>();
		c.background = Tex("calibrationBackground");
		c.target = Obj("lookAt", "Untagged", new Vector3(0, 0, 30)).transform;
		c.explosion = Effect("explosion", 1);
		c.ExpSound = Clip("explosion");
		foreach (float x in new float[] { -14, 14 })
			Obj("target", "Untagged", new Vector3(x, 0, 0)).AddComponent<SphereCollider>().radius = 1;
	}

	static void HowTo()
	{
		Camera();
		HowToPlay h = new GameObject("howTo").AddComponent<HowToPlay>();
		h.howTo1 = Tex("howTo1");
		h.howTo2 = Tex("howTo2");
		h.howToPc = Tex("howToPc");
		h.backGround = Tex("howToBackground");
	}

	/// <summary>
	/// Ships 1 to 5 stand in a row 20 units apart, with ship i at x = (i - 1) * 20, so ship 5 is at
	/// 80. Each ship is tagged with its own name, which is the tag FallowShip looks up, and the
	/// camera starts on ship1. The shop receives the same FallowShip and a TextMesh three units
	/// below the row.
	/// </summary>
	static void ShipSelect()
	{
		FallowShip follow = Camera().AddComponent<FallowShip>();
		follow.targetShipName = "ship1";
		for (int i = 1; i <= 5; i++)
		{
			GameObject go = Body(Obj("ship" + i, "ship" + i, new Vector3((i - 1) * 20, 0, 0)), 1);
			Ship ship = go.AddComponent<Ship>();
			ship.thrustPower = thrust[i];
			ship.thrustTurnPower = turn[i];
			ship.gunPower = guns[i];
		}
		GameObject cost = Obj("shipCost", "Untagged", new Vector3(0, -3, 0));
		guiScripts shop = new GameObject("shop").AddComponent<guiScripts>();
		shop.camera = follow;
		shop.text3D = cost.AddComponent<TextMesh>();
		shop.backGround = Tex("shopBackground");
		shop.whiteBox = Tex("whiteBox");
		shop.unlockBack = Tex("unlockBack");
		shop.unityAdBack = Tex("adBack");
		shop.goldSound = Clip("coin");
	}

	static void Sections()
	{
		Camera();
		sectionsScript s = new GameObject("sections").AddComponent<sectionsScript>();
		s.backGround = Tex("sectionsBackground");
		s.unlockBack = Tex("unlockBack");
		s.unityAdBack = Tex("adBack");
		s.goldSound = Clip("coin");
	}

	static void Level(int level)
	{
		Camera().transform.position = new Vector3(0, 150, 0);
		new GameObject("music").AddComponent<BackgroundMusicForGame>();
		gameInitializer init = new GameObject("gameInitializer").AddComponent<gameInitializer>();
		// Every level gets all six ship prefabs; ShipPrefab gives each one its own tag, stats and
		// beam prefab.
		init.ship1 = ShipPrefab(1);
		init.ship2 = ShipPrefab(2);
		init.ship3 = ShipPrefab(3);
		init.ship4 = ShipPrefab(4);
		init.ship5 = ShipPrefab(5);
		init.ship6 = ShipPrefab(6);

		// The world edges, 100 units out, each sending the ship to the opposite one.
		GameObject up = Edge("ups", new Vector3(0, 0, 100), new Vector3(220, 20, 4));
		// Each edge box is 220 long against a field 200 wide, so it reaches 10 past each corner
		// and the ends of neighbouring edges overlap.
		GameObject down = Edge("dwn", new Vector3(0, 0, -100), new Vector3(220, 20, 4));
		GameObject left = Edge("lft", new Vector3(-100, 0, 0), new Vector3(4, 20, 220));
		GameObject right = Edge("rgt", new Vector3(100, 0, 0), new Vector3(4, 20, 220));
		// The links are set only after all four edges exist, since each border needs the transform
		// of the edge opposite it.
		up.AddComponent<borderup>().downBorder = down.transform;
		down.AddComponent<borderdown>().upBorder = up.transform;
		left.AddComponent<borderleft>().rightBorder = right.transform;
		right.AddComponent<borderright>().leftBorder = left.transform;

		GameObject scripts = Obj("scripts", "scripts", Vector3.zero);
		// A single gold prefab, with radius 0.1 and tagged gold after Body, is shared by
		// goldCreatorV2 here and goldCrator below.
		GameObject gold = Body(Engine.Prefab("gold"), 0.1f);
		gold.tag = "gold";
		gold.AddComponent<gold>().goldSound = Clip("coin");
		scripts.AddComponent<goldCreatorV2>().gold = gold;
		// Levels 1 and 2 get asteroids from enemyCrator: Asteroid in level 1 and Asteroid2 in
		// level 2, both tagged asteroid. Levels 3 and 4 use enemyCratorLevel2 with a tall Enemy1,
		// and one MiniEnemy prefab is assigned as both miniEnemy and miniEnemy2.
		if (level <= 2)
		{
			enemyCrator asteroids = scripts.AddComponent<enemyCrator>();
			asteroids.enemyMinSize = 2;
			asteroids.enemyMaxSize = 5;
			asteroids.numberOfAsteroids = 8;
			asteroids.asteroid = level == 1 ? Target<Asteroid>("asteroid", "asteroid", 1, false) : Target<Asteroid2>("asteroid2", "asteroid", 1, false);
			// The rock child is added to whichever prefab was chosen; Clone copies children, so
			// every spawned asteroid gets its own rock.
			Child(asteroids.asteroid, "rock", "Untagged", Vector3.zero, 0);
			asteroids.worldEdgeUp = up; asteroids.worldEdgeDwn = down; asteroids.worldEdgeLeft = left; asteroids.worldEdgeRight = right;
		}
		else
		{
			enemyCratorLevel2 enemies = scripts.AddComponent<enemyCratorLevel2>();
			enemies.numberOfAsteroids = 5;
			enemies.asteroid = Target<Enemy1>("enemy1", "asteroid", 1.5f, true);
			enemies.miniEnemy = enemies.miniEnemy2 = Target<MiniEnemy>("miniEnemy", "miniEnemy", 0.5f, false);
			enemies.worldEdgeUp = up; enemies.worldEdgeDwn = down; enemies.worldEdgeLeft = left; enemies.worldEdgeRight = right;
		}
		goldCrator line = scripts.AddComponent<goldCrator>();
		line.numberOfGolds = 5;
		line.gold = gold;
		line.worldEdgeUp = up; line.worldEdgeDwn = down; line.worldEdgeLeft = left; line.worldEdgeRight = right;
		// Only level 4 adds bigEnemyCreator, matching the gui.isLevel4 flag below.
		if (level == 4)
		{
			bigEnemyCreator creator = scripts.AddComponent<bigEnemyCreator>();
			creator.bigEnemy = BigEnemyPrefab();
			creator.worldEdgeUp = up; creator.worldEdgeDwn = down; creator.worldEdgeLeft = left; creator.worldEdgeRight = right;
		}
		guiController gui = scripts.AddComponent<guiController>();
		gui.goldGui = Tex("goldIcon");
		gui.asteroidGui = Tex("targetIcon");
		gui.lifeGui = Tex("lifeIcon");
		gui.endBack1 = Tex("endBack1");
		gui.endBack2 = Tex("endBack2");
		gui.unityAdBack = Tex("adBack");
		gui.shotGui = Tex("hitFlash");
		gui.tinyExpSound = Clip("shipHit");
		gui.goldSound = Clip("coin");
		gui.goldMultiplier = 10;
		gui.enemyMultiplier = 20;
		gui.timeMultiplier = 5;
		gui.bonusMultiplier = 100;
		gui.isLevel4 = level == 4;

		// The on-screen controls; the touch manager comes last, after the pads it manages.
		new GameObject("buttons").AddComponent<Buttons>();
		// The two FireController objects differ only in which of the two flags is set.
		new GameObject("fireButton").AddComponent<FireController>().fireButton = true;
		new GameObject("speedButton").AddComponent<FireController>().speedButton = true;
		Joystick stick = Pad("joystick", Joystick.JoystickType.joystick, 0.15f);
		Joystick fire = Pad("firePad", Joystick.JoystickType.fire, 0.85f);
		Joystick speed = Pad("speedPad", Joystick.JoystickType.speedup, 0.6f);
		new GameObject("touchManager").AddComponent<TouchManager>().touches2manage = new TouchLogic[] { stick, fire, speed };
	}

	static GameObject ShipPrefab(int number)
	{
		GameObject go = Body(Engine.Prefab("ship" + number), 1);
		go.tag = "ship" + number;
		// The key fields hold the names that Input.GetKey(string) looks up among held keys, so the
		// player's commands must use these same words.
		Ship ship = go.AddComponent<Ship>();
		ship.keyTurnLeft = "left";
		ship.keyTurnRight = "right";
		ship.keyThrust = "up";
		ship.keyReverseThrust = "down";
		ship.keyFire = "space";
		ship.thrustPower = thrust[number];
		ship.thrustTurnPower = turn[number];
		ship.gunPower = guns[number];
		ship.drag = 0.5f;
		// The guns face backwards: a beam flies against its own forward axis.
		ship.beamPos = Child(go, "beamPos", "beamPosition", new Vector3(0, 0, 2), 180);
		// Only the first gun point carries the beamPosition tag. The second sits 0.6 to the right
		// with the same backward turn, and the boosters point sits 1.5 behind the centre facing
		// forward.
		ship.beamPos2 = Child(go, "beamPos2", "Untagged", new Vector3(0.6f, 0, 2), 180);
		ship.boostersPos = Child(go, "boostersPos", "Untagged", new Vector3(0, 0, -1.5f), 0);
		// BeamPrefab runs on every call, so each ship prefab gets a beam prefab of its own.
		ship.beamPrefab = BeamPrefab("beam", "beam");
		ship.boostersPrefab = Effect("boosters", 0.1f);
		ship.shipExplosion = Effect("shipExplosion", 1);
		ship.shotSound = Clip("shot");
		return go;
	}

	/// <summary>
	/// Builds a beam body of radius 0.3 that flies at beamVelocity 3000 and carries its own
	/// destroyInSec of 2 seconds.
	/// </summary>
	static GameObject BeamPrefab(string name, string tag)
	{
		GameObject go = Body(Engine.Prefab(name), 0.3f);
		go.tag = tag;
		Beam beam = go.AddComponent<Beam>();
		beam.beamVelocity = 3000;
		beam.tinyExplosion = Effect("tinyExplosion", 0.5f);
		beam.tinyExpSound = Clip("hit");
		go.AddComponent<destroyInSec>().totalTimeToDestroy = 2;
		return go;
	}

	// A target prefab: explodes with a sound into an effect; drag slows its drift. A tall one is
	// pushed off the plane too, so its collider spans the field's height to stay in the beams' reach.
	static GameObject Target<T>(string name, string tag, float radius, bool tall) where T : MonoBehaviour
	{
		GameObject go = Engine.Prefab(name);
		go.tag = tag;
		go.AddComponent<Rigidbody>().drag = 1;
		// A tall target's box is twice the radius wide and deep and 40 high; for enemy1, radius
		// 1.5 gives a box 3 by 40 by 3.
		if (tall) go.AddComponent<BoxCollider>().size = new Vector3(2 * radius, 40, 2 * radius);
		else go.AddComponent<SphereCollider>().radius = radius;
		T script = go.AddComponent<T>();
		// T must declare public fields named explSound and asteroidExplosion. GetField returns
		// null for a missing name, and the SetValue call on that null then throws.
		typeof(T).GetField("explSound").SetValue(script, Clip("explosion"));
		typeof(T).GetField("asteroidExplosion").SetValue(script, Effect("explosion", 1));
		return go;
	}

	/// <summary>
	/// The big enemy's body has radius 3. Its beams use a separate prefab tagged enemy_beam, fired
	/// from a point 4 units ahead and turned 180 like the ship's guns.
	/// </summary>
	static GameObject BigEnemyPrefab()
	{
		GameObject go = Body(Engine.Prefab("bigEnemy"), 3);
		go.tag = "big_enemy";
		BigEnemy big = go.AddComponent<BigEnemy>();
		big.beamPrefab = BeamPrefab("enemyBeam", "enemy_beam");
		big.beamPos = Child(go, "beamPos", "Untagged", new Vector3(0, 0, 4), 180);
		big.bigExplosion = Effect("bigExplosion", 2);
		big.tinyExpSound = Clip("hit");
		return go;
	}

	static GameObject Edge(string name, Vector3 position, Vector3 size)
	{
		GameObject go = Obj(name, "Untagged", position);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	// A touch pad, placed and sized in screen fractions along the bottom of the screen.
	static Joystick Pad(string name, Joystick.JoystickType type, float x)
	{
		GameObject go = Obj(name, "Untagged", new Vector3(x, 0.25f, 0));
		// Each pad is 0.2 of the screen wide and 0.3 high around its centre. With TouchLogic's hit
		// test on an 800 by 480 screen, the fire pad at x 0.85 takes touches from 600 to 760
		// pixels across and from 48 to 192 up.
		go.transform.localScale = new Vector3(0.2f, 0.3f, 1);
		Joystick pad = go.AddComponent<Joystick>();
		pad.joystickType = type;
		return pad;
	}
}
