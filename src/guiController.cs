/*
 * Runs one round's heads-up display: each frame Update counts the remaining targets by tag, and
 * OnGUI draws the target count, gold, life icons and a countdown, then the end screen. Start
 * decides once which tag counts as a target and hands textures, styles and multipliers to a
 * GameOver component it adds to the same object. Lives falling below zero, no targets left, or the
 * countdown passing zero each set isGameOver and the ship's own flag. From then on, every OnGUI
 * pass hands the score to that GameOver component.
 */
using UnityEngine;

public class guiController : MonoBehaviour
{
	/* Upper GUIs */
	private int goldNumber;
	/// <summary>
	/// enemiesLeft is recounted every frame while enemyNumber is the count taken at Start, so their
	/// difference is the number destroyed, which is reported at the end.
	/// </summary>
	private int enemiesLeft;
	private int enemyNumber;
	/// <summary>
	/// The round ends only once this falls below zero, so at 0 no life icon is drawn but play goes
	/// on.
	/// </summary>
	public int lifeLeft=3;
	private GameObject[] enemies;
	public AudioClip tinyExpSound, goldSound;
	public Texture
		goldGui,
		asteroidGui,
		lifeGui;
	public GUIStyle
		enemygoldNumbers,
		creationTimerStyle,
		gameOverStyle,
		adButtonStyle;

	/* Lower timer components */
	private float guiSpace;
	private float guiImageSize;

	private int
		countDownSeconds = 60,
		restSeconds,
		roundedRestSeconds,
		displaySeconds,
		displayMinutes;
	private string 
		displaySec, 
		displayMin;
	/// <summary>
	/// Tag that Update uses to recount targets; Start sets it once.
	/// </summary>
	private string isAsteroidOrEnemy = string.Empty;

	private float
		startTime,
		guiTime;
	private Ship shipScript;

	// gameover vars
	private bool isGameOver = false;
	public Texture endBack1, endBack2, unityAdBack;
	private GameOver gameOverClass;
	public int 
		goldMultiplier, 
		enemyMultiplier, 
		timeMultiplier, 
		bonusMultiplier;
	public bool isLevel4 = false;
	public Texture shotGui;
	public bool displayShot=false;
	/// <summary>
	/// Seconds left of the current hit flash; it is reset to 0.2 when a flash ends, so the next one
	/// lasts as long.
	/// </summary>
	private float shotDisplayTime=.2f;

	void Start()
	{
		// The GameOver component must exist before Setter is called and before OnGUI reaches
		// EndDisplay.
		gameOverClass = this.gameObject.AddComponent<GameOver>();
		// The ship is found by a tag built from the saved choice, e.g. selectedShip 2 gives
		// "ship2"; a missing key gives "ship0".
		shipScript = GameObject.FindGameObjectWithTag(
			"ship" + PlayerPrefs.GetInt("selectedShip")).GetComponent<Ship>();

		/* Upper counting guis variables */
		guiSpace = Screen.width*0.0125f;
		guiImageSize = Screen.width*0.075f;
		enemygoldNumbers.fontSize = (int)(Screen.width*0.030f);
		creationTimerStyle.fontSize = enemygoldNumbers.fontSize * 3;
		gameOverStyle.fontSize = enemygoldNumbers.fontSize;
		goldNumber = 0;

		enemies = GameObject.FindGameObjectsWithTag("asteroid");
		enemyNumber = enemies.Length;
		// With no asteroids present, enemy1 is used even if none of those exist either.
		if (enemies != null && enemies.Length > 0) isAsteroidOrEnemy = "asteroid";
		else
		{
			enemies = GameObject.FindGameObjectsWithTag("enemy1");
			enemyNumber = enemies.Length;
			isAsteroidOrEnemy = "enemy1";
		}
		gameOverClass.Setter(guiImageSize,endBack1, endBack2, unityAdBack, goldGui,
			gameOverStyle, goldMultiplier, enemyMultiplier, timeMultiplier,
			bonusMultiplier, adButtonStyle, goldSound);
	}
	void Update()
	{
		// Recounting by tag each frame lets destroyed objects drop out of the count without any
		// callback.
		enemies = GameObject.FindGameObjectsWithTag(isAsteroidOrEnemy);
		enemiesLeft = enemies.Length;
		if (lifeLeft < 0)
		{
			GameOver();
		}
		if (enemiesLeft == 0)
		{
			GameOver();
		}
	}
	public void AddGold() // when ship catches gold this is called
	{
		goldNumber++;
	}
	void countDownTimer() /* Counts down*/
	{
		// The clock starts on the first pass the ship is out of creation; guiTime is not advanced
		// while isOnCration is true.
		if (!shipScript.isOnCration)
		{
			if (startTime == 0)
				startTime = Time.time;
			guiTime = Time.time - startTime;
		}
		// restSeconds starts at 0, so the first call enters here; once it goes negative, the next
		// call takes the else branch.
		if (restSeconds >= 0 && !isGameOver)
		{
			// With 60 seconds and guiTime 14.7 this gives 45, shown as "00:45"; guiTime 0 gives
			// "01:00".
			restSeconds = (int)(countDownSeconds - guiTime);
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);
			displaySeconds = roundedRestSeconds % 60;
			displayMinutes = roundedRestSeconds / 60;

			if (displayMinutes < 10)
			{
				displayMin = "0" + displayMinutes;
			}
			else
			{
				displayMin = (string.Empty + displayMinutes);
			}
			if (displaySeconds < 10)
			{
				displaySec = "0" + displaySeconds;
			}
			else
			{
				displaySec = (string.Empty + displaySeconds);
			}
		}
		else // timer runs out
		{
			GameOver();
		}
	}
	void GameOver()
	{
		// Calling this again on later frames changes nothing further.
		if (!isGameOver) isGameOver = true;
		if (shipScript != null)
			shipScript.isGameOver = true;
	}
	void OnGUI()
	{
        /* Upper components */
		GUI.DrawTexture(new Rect(guiSpace, guiSpace, guiImageSize, guiImageSize), asteroidGui);
		// The top row runs target icon, count, gold icon, gold count, each slot guiImageSize wide
		// with guiSpace between.
		GUI.Label(new Rect(guiImageSize + 2 * guiSpace, guiSpace, guiImageSize, guiImageSize),
		          string.Empty + enemiesLeft, enemygoldNumbers);
		GUI.DrawTexture(new Rect(guiImageSize * 2 + 3 * guiSpace, guiSpace, guiImageSize, guiImageSize), goldGui);
		GUI.Box(new Rect(3 * guiImageSize + 4 * guiSpace, guiSpace, guiImageSize, guiImageSize), string.Empty + goldNumber, enemygoldNumbers);
		// Life icons are half size along the bottom centre; the third life's icon is the leftmost.
		if (lifeLeft >= 3)
			GUI.DrawTexture(new Rect((Screen.width - (3 * guiImageSize)) / 2 - guiSpace,
		                         Screen.height - guiSpace - guiImageSize / 2,
		                         guiImageSize / 2, guiImageSize / 2), lifeGui);
		if (lifeLeft >= 2)
			GUI.DrawTexture(new Rect((Screen.width - (2 * guiImageSize)) / 2 - guiSpace,
		                         Screen.height - guiSpace - guiImageSize / 2,
		                         guiImageSize / 2, guiImageSize / 2), lifeGui);
		if (lifeLeft >= 1)
			GUI.DrawTexture(new Rect(( Screen.width -  guiImageSize) / 2 - guiSpace,
		                         Screen.height - guiSpace - guiImageSize / 2,
		                         guiImageSize / 2, guiImageSize / 2), lifeGui);

		/* Lower timer components */
		countDownTimer();
		GUI.Label(new Rect((Screen.width + guiImageSize) / 2,
		                   Screen.height - guiImageSize,
		                   Screen.height - guiSpace - guiImageSize / 2,
		                   guiImageSize),
		          displayMin + ":" + displaySec,
		          enemygoldNumbers);

		// During ship creation, the remaining creation time is shown large, truncated to whole
		// seconds.
		if (shipScript.isOnCration && lifeLeft >= 0)
		{
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height/2),
                        string.Empty + (int) shipScript.timeForCration,
                        creationTimerStyle);
		}
		if (displayShot)
		{
			
			// The flash covers the screen for 0.2 s, counted on repaint passes only, and the sound
			// plays once, on its first one.
			if (shotDisplayTime >0)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),shotGui);
				if (Event.current.type == EventType.Repaint)
				{
					if (shotDisplayTime == .2f)
						AudioSource.PlayClipAtPoint(tinyExpSound, Camera.main.transform.position);
					shotDisplayTime -= Time.deltaTime;
				}
			}
			else
			{
				displayShot= false;
				shotDisplayTime = .2f;
			}
			
		}
		if (isGameOver)
		{
			EndDisplay();
		}								
			
	}

	// Show ending screen
	void EndDisplay()
	{
		// A time bonus applies only when all targets are cleared, e.g. restSeconds 12 passes 13;
		// otherwise it is 0.
		int remainingTime = 0;
		if (isGameOver && enemiesLeft == 0)
			remainingTime = restSeconds + 1;
		// isTimeSetted makes SetStart run only on the first end-screen pass.
		if (!gameOverClass.isTimeSetted)
		{
			gameOverClass.isTimeSetted = true;
			gameOverClass.SetStart();
		}
		gameOverClass.EndShow(goldNumber, enemyNumber-enemiesLeft, remainingTime);
	}
}
