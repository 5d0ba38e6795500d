/*
 * Runs the shop screen's immediate-mode GUI: every OnGUI pass refreshes the 3D cost label, draws
 * stat bars from per-ship arrays filled once in Start, and handles the arrow, menu, select, unlock
 * and play buttons. Progress lives in PlayerPrefs, where "shipNumber" is the highest unlocked
 * ship, "selectedShip" is the chosen one and "totalGolds" is the balance. An unlock opens a
 * lightbox through flags set by UnlockShip and is confirmed with OK. Rewarded-ad gold passes from
 * the Manager's adWatched flag to this class's flag, and Update then starts a coroutine that pays
 * it out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class guiScripts : MonoBehaviour {
	
	public GUIStyle totalGoldStyle;
	public GUIStyle TextStyle;
	public GUIStyle TextStyle2;
	public GUIStyle ScoreStyle;
	public GUIStyle btnStyle;
	public GUIStyle selectedStyle;
	public GUIStyle rightButtonStyle;
	public GUIStyle leftButtonStyle;
	
	public TextMesh text3D;
	
	public GUIStyle unityAdStyle;
	
	public GUIStyle unityAdTexture;
	
	/// <summary>
	/// Indexed by ship number 1 to 5; index 0 is never filled. Each value is how many "i " marks
	/// OnGUI draws.
	/// </summary>
	private int[] shipHandling;
	
	private int[] shipGunPower;

	/// <summary>
	/// Ship currently shown, kept between 1 and 5 by the arrow buttons; it also indexes shipCost
	/// and the stat arrays.
	/// </summary>
	private int shipNumber = 1;
	
	//Used for changing positions of gui elements so that it can work on both landscape and portraits orientations
	private float guiSpace;
	private float guiImageSize;
	private float cSpaces;
	private float cBtnsWidth;
	private float cBtnHeight;

	public Texture backGround;
	public Texture whiteBox;
	public Texture unlockBack;
	public Texture unityAdBack;
	
	public FallowShip camera;
	
	/// <summary>
	/// Every ship numbered at or below this counts as unlocked, so unlocking ship 4 also opens
	/// ships 2 and 3.
	/// </summary>
	private int unlockedShipNumber;

	/// <summary>
	/// While true, OnGUI draws the unlock lightbox; moving to another ship closes it.
	/// </summary>
	private bool unLockMode = false;

	/// <summary>
	/// Holds the ship to unlock, or 0 when gold was short, which makes the lightbox show the
	/// not-enough-gold message instead.
	/// </summary>
	private int unlockShipNo;
	private int unlockCost;

	//Ship Costs
	private int[] shipCost = new int[]{0, 0, 2000, 4000, 6000, 8000};

	private int adFontSize = 20;

	/// <summary>
	/// Set from the lightbox's ad button; the gold-offer panel shows only while this is true and an
	/// ad is ready.
	/// </summary>
	private bool needSomeGold = false;
	/// <summary>
	/// Handoff flag so the payout coroutine is started once, from Update, rather than from OnGUI,
	/// which can run several times per frame.
	/// </summary>
	private bool adWatched = false;
	
	public AudioClip goldSound;
	
	// Use this for initialization
	void Start () {
		//Gets how many ships I've unlocked
		unlockedShipNumber = PlayerPrefs.GetInt("shipNumber");
		
		shipHandling = new int[10];
		shipGunPower = new int[10];
		
		setHandlingAndGunPower();
		
		//if already has a selected ship, show it first when we open shop scene
		if(PlayerPrefs.GetInt("selectedShip") > 1){
			// A stored value of 0 or 1 leaves ship 1 as the first ship shown.
			shipNumber = PlayerPrefs.GetInt("selectedShip");
		}
		
		// Sizes scale with screen width; at 800 px wide, labels get font size 20 and arrow and
		// menu buttons 40.
		totalGoldStyle.fontSize = TextStyle2.fontSize = TextStyle.fontSize = ScoreStyle.fontSize = (int)(Screen.width * .025f); 
		rightButtonStyle.fontSize = btnStyle.fontSize = leftButtonStyle.fontSize = (int)(Screen.width * .05f);
		
		// At 800×480 this gives a 20 px margin, 304 px label width, 15 px button gap, 200 px
		// button width and 48 px button height.
		guiSpace = Screen.width * .025f;
		guiImageSize = Screen.width * .38f;
		
		cSpaces = Screen.width * .01875f;
		cBtnsWidth = Screen.width * .25f;
		cBtnHeight = Screen.height * .1f;

		unityAdStyle.fontSize = (int)(Screen.width * .024f);
	}

	void setHandlingAndGunPower ()
	{
		// Needs scene objects tagged ship1 to ship5, each carrying a Ship component.
		for (int i=1; i<6; i++) {
			Ship currShip = GameObject.FindGameObjectWithTag ("ship" + i).GetComponent<Ship> ();
			// Thrust 50 and turn power 120 give 5 + 3 = 8 handling marks.
			shipHandling [i] = (int)((currShip.thrustPower / 10) + (currShip.thrustTurnPower / 40));
			// A gunPower of 3 draws six marks.
			shipGunPower [i] = currShip.gunPower * 2;
		}
	}

	void ShipCost3DText(){
		//Move 3D text down to its resting position
		float myPos = -3;
		float currPos = text3D.transform.position.y;
		// Each frame's repaint pass moves the label a deltaTime share of the remaining distance to
		// y = -3, so it eases down after the arrows reset it to y = 0.
		if (Event.current.type == EventType.Repaint)
			currPos = Mathf.Lerp(currPos, myPos, Time.deltaTime);
		text3D.transform.position = new Vector3(text3D.transform.position.x, currPos, text3D.transform.position.z);
		
		//Update the string of 3d text
		if(PlayerPrefs.GetInt("selectedShip") == shipNumber)
		{
			if(Application.platform == RuntimePlatform.Android){
				text3D.text = "✔";
			}
			else
				text3D.text = Singleton<Manager>.Instance.getString("Selected");
		}
		else if(shipNumber <= unlockedShipNumber)
		{
			text3D.text = string.Empty;
		}
		else if(shipCost[shipNumber] != 0)
		{
			// Locked ships show their price; the first two entries are 0, so ship 1 shows no
			// price.
			text3D.text = string.Empty + shipCost[shipNumber];
		}
		else
		{
			text3D.text = string.Empty;
		}
	}

	// Update is called once per frame
	void Update () {
		if (adWatched) {
			// Pays out 20 × 10 = 200 gold in total.
			StartCoroutine(GoldSounds());
			adWatched = false;
		}

	}

	void OnGUI(){
		
		ShipCost3DText();
		
		//Draw background
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backGround, ScaleMode.StretchToFill);
		//Draw Texts
		string handlingStats = string.Empty;
		for(int i = 0; i < shipHandling[shipNumber]; i++){
			handlingStats += "i ";
		}
		
		string gunPowerStats = string.Empty;
		for(int i = 0; i < shipGunPower[shipNumber]; i++){
			gunPowerStats += "i ";
		}
		
		GUI.Label(new Rect(guiSpace, guiSpace, guiImageSize, TextStyle.fontSize * 1.2f), " "+ Singleton<Manager>.Instance.getString("Handling") +" > " + handlingStats, TextStyle);
		GUI.Label(new Rect(Screen.width - guiImageSize - guiSpace, guiSpace, guiImageSize, TextStyle.fontSize * 1.2f), gunPowerStats + "< " + Singleton<Manager>.Instance.getString("Gun Power") , TextStyle2);
		// The gold balance is read from PlayerPrefs on every pass, so the coroutine's increments
		// show up as they happen.
		GUI.Label(new Rect((Screen.width / 2) - (guiImageSize / 4), 0, guiImageSize / 2, TextStyle.fontSize * 3.6f), string.Empty + PlayerPrefs.GetInt("totalGolds"), totalGoldStyle);
		
		
		//Right Arrow
		if(shipNumber < 5 && GUI.Button(new Rect(Screen.width - cBtnHeight * 1f, (Screen.height - cBtnHeight) / 2,
		                                         cBtnHeight * 1f, cBtnHeight * 1.5f), string.Empty, rightButtonStyle))
		{
			// The increment happens inside the expression, so the camera follows the new ship's
			// tag.
			camera.targetShipName = "ship" + (shipNumber += 1);
			text3D.transform.position = new Vector3(text3D.transform.position.x, 0, text3D.transform.position.z);
			unLockMode = false;
		}
		
		//Left Arrow
		if(shipNumber > 1 && GUI.Button(new Rect(0, (Screen.height - cBtnHeight) / 2,
		                                         cBtnHeight * 1f, cBtnHeight * 1.5f), string.Empty, leftButtonStyle))
		{
			camera.targetShipName = "ship" + (shipNumber -= 1);
			text3D.transform.position = new Vector3(text3D.transform.position.x, 0, text3D.transform.position.z);
			unLockMode = false;
		}
		
		//Goto Main-Menu Button
		if(GUI.Button(new Rect(cSpaces, Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight), " " + Singleton<Manager>.Instance.getString("Main"), btnStyle))
		{
			Application.LoadLevel("entrance");	
		}
		
		//Select Button
		if(shipNumber > unlockedShipNumber){
			if(GUI.Button(new Rect((Screen.width - cBtnsWidth) / 2, Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight), Singleton<Manager>.Instance.getString("Unlock") , btnStyle))
			{
				UnlockShip(shipCost[shipNumber], shipNumber);
			}
		}
		else{
			// Unlocked ships get a Select button, except the one already selected.
			if((PlayerPrefs.GetInt("selectedShip") != shipNumber)
			   && GUI.Button(new Rect((Screen.width - cBtnsWidth) / 2, Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight), Singleton<Manager>.Instance.getString("Select") , btnStyle))
			{
				PlayerPrefs.SetInt("selectedShip", shipNumber);
			}
		}
		
		//Play Button
		if(GUI.Button(new Rect(Screen.width - (cSpaces + cBtnsWidth), Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight), "  "+ Singleton<Manager>.Instance.getString("Play"), btnStyle))
		{
			Application.LoadLevel("sections");	
		}
		
		//Unlock-Mode on
		if(unLockMode){
			GUI.DrawTexture(new Rect(Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 2), unlockBack);
				
			
			// btnStyle is shared with the main buttons, so its font and size are saved here and
			// restored before the OK button.
			int currGuiStyleFontSize = btnStyle.fontSize;
			Font currGuiStyleFont = btnStyle.font;
			
			btnStyle.font = null;
			btnStyle.fontSize = btnStyle.fontSize * 3 / 4;
			
			btnStyle.alignment = TextAnchor.MiddleCenter;
			
			// Used only as a caption; the click result is ignored.
			GUI.Button(new Rect(Screen.width / 3, Screen.height * 2 / 3 - cBtnHeight * 3, Screen.width / 3, cBtnHeight), Singleton<Manager>.Instance.getString("Unlock"), btnStyle);
			
			// unlockShipNo is above 1 only when UnlockShip found enough gold.
			if(unlockShipNo > 1){
				GUI.Button(new Rect(Screen.width / 3, Screen.height * 2 / 3 - cBtnHeight * 2, Screen.width / 3, cBtnHeight), Singleton<Manager>.Instance.getString("Ship") + " " + unlockShipNo, btnStyle);
			}
			else{
				GUI.Button(new Rect(Screen.width / 3, Screen.height * 2 / 3 - cBtnHeight * 2, Screen.width / 4, cBtnHeight), Singleton<Manager>.Instance.getString("More Golds Needed!"), btnStyle);
				// Opens the gold-offer panel and closes the lightbox at the same time.
				if (Advertisement.IsReady("rewardedVideo") && GUI.Button(new Rect(Screen.width * 0.65f, Screen.height * 2/3 - cBtnHeight * 2,
				                                                                 cBtnHeight, cBtnHeight), string.Empty, unityAdTexture)){
					needSomeGold = true;
					unLockMode = false;
				}
			}
			
			btnStyle.fontSize = currGuiStyleFontSize;
			btnStyle.font = currGuiStyleFont;
			
			if(GUI.Button(new Rect(Screen.width / 3, Screen.height * 2 / 3 - cBtnHeight, Screen.width / 3, cBtnHeight), "<" + Singleton<Manager>.Instance.getString("OK")+">", btnStyle)){
				
				unLockMode = false;
				// OK pays only for an unlock that UnlockShip found affordable, and gold is checked
				// again; a player who could not afford the ship just closes the lightbox. With 5000
				// gold, buying ship 3 for 4000 leaves 1000.
				if(unlockShipNo > 1 && PlayerPrefs.GetInt("totalGolds") >= unlockCost){
					PlayerPrefs.SetInt("totalGolds", PlayerPrefs.GetInt("totalGolds") - unlockCost);
					// Stores the new highest unlocked ship and selects it straight away.
					PlayerPrefs.SetInt("shipNumber", unlockShipNo);
					PlayerPrefs.SetInt("selectedShip", unlockShipNo);
					
					unlockShipNo = 0;
					unlockCost = 0;
					
					unlockedShipNumber = PlayerPrefs.GetInt("shipNumber");
				}
			}
			
			// Set to UpperLeft whatever the style's alignment was before.
			btnStyle.alignment = TextAnchor.UpperLeft;
		}

		// If no ad is ready, the panel stays hidden but needSomeGold stays true.
		if (Advertisement.IsReady ("rewardedVideo") && needSomeGold) {
			//Draw background
			GUI.depth = 1;
			GUI.DrawTexture (new Rect (Screen.width / 8, Screen.height / 6, Screen.width * 3 / 4, Screen.height * 3 / 4), unityAdBack);
			GUI.depth = 0;

			GUI.Label (new Rect (Screen.width / 8, Screen.height / 4, Screen.width * 3 / 4, Screen.height / 6), Singleton<Manager>.Instance.getString ("Do you need some golds?"), unityAdStyle);
			
			if (GUI.Button (new Rect (Screen.width * 0.5f, Screen.height * 0.66f, 
			           Screen.width * .3f, Screen.height / 6),Singleton<Manager>.Instance.getString("WATCH"), unityAdStyle)) {	
				Singleton<Manager>.Instance.ShowRewardedAd();
				needSomeGold = false;
			}

			if (GUI.Button (new Rect (Screen.width * 0.18f, Screen.height * 0.66f, 
			           Screen.width * .3f, Screen.height / 6), Singleton<Manager>.Instance.getString("DONT WANT"), unityAdStyle)) {
				needSomeGold = false;
			}
		} 
		else if(Singleton<Manager>.Instance.adWatched) {
			// The Manager flag is cleared as soon as it is read, so one watched ad pays out once.
			Singleton<Manager>.Instance.adWatched = false;
			adWatched = true;
		}
	}

	//When Unlock button pressed, unLockMode is true, GUI lightbox will show up
	void UnlockShip(int cost, int shipNoToUnlock){
		// Opens the lightbox in every case; the gold check only decides which message it shows.
		unLockMode = true;
		unlockCost = cost;
		int totalGolds = PlayerPrefs.GetInt("totalGolds");
		
		//If there is enough Gold...
		if(totalGolds >= cost){
			unlockShipNo = shipNoToUnlock;
		}
		else{
			unlockShipNo = 0;
		}
	}

	IEnumerator GoldSounds() {
		// One coin sound and 10 gold about every 0.04 s, roughly 0.8 s in all.
		for (int i = 0; i < 20; i++) {
			AudioSource.PlayClipAtPoint(goldSound, Camera.main.transform.position);
			PlayerPrefs.SetInt("totalGolds", PlayerPrefs.GetInt("totalGolds") + 10);
			yield return new WaitForSeconds(0.04f);
		}
	}
	
}
