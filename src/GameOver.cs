/*
 * Draws the end-of-level score screen with immediate-mode GUI and adds the earned gold to the
 * saved "totalGolds". A caller runs SetStart, then Setter for styles, textures, multipliers and
 * sound, then EndShow on each GUI pass. The gold, enemy, time and total rows appear half a second
 * apart. A rewarded video can then add a second copy of the subtotal, which the GoldSounds
 * coroutine counts up with the gold sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using System.Collections;


public class GameOver : MonoBehaviour {
	
	public GUIStyle endStyle;
	public GUIStyle adButtonStyle;

	public Texture backGround1;
	public Texture backGround2;
	public Texture goldTexture;
	public Texture unityAdTexture;

	public bool isTimeSetted;
	private float guiSpace; 
	private float guiImageSize;
	private int ftotal;

	private float goldTime;
	private float enemyTime;
	private float timeTime;
	private float totalTime;
	/// <summary>
	/// SetStart staggers the four reveal timers at 0.5, 1.0, 1.5 and 2.0 s.
	/// </summary>
	private float timeConstant = 0.5f;
	private int goldMultiplier;
	private int enemyMultiplier;
	private int timeMultiplier;
	private int bonusMultiplier;
	private int totalGolds;
	private int levelBonus;
	/// <summary>
	/// Starts true, so the video offer opens as soon as the totals appear if an ad is ready; WATCH
	/// or DONT WANT turn it off.
	/// </summary>
	private bool unityAdEnabled = true;
	private bool isShowingAd;
	private int endStylefontSize;
	private int unityAdBonus;
	private bool adWatched;
	private int adBonus;
	private int subTotal;
	/// <summary>
	/// Starts true, so Update launches GoldSounds on the first frame; EndShow sets it again after a
	/// watched ad.
	/// </summary>
	private bool countDownGolds = true;
	public AudioClip goldSound;


	/// <summary>
	/// Reads the saved gold once. Later totals build on this snapshot, so saving ftotal on every
	/// GUI pass does not compound. Without this call the timers stay at 0, never pass the &lt; 0
	/// checks, and no rows appear.
	/// </summary>
	public void SetStart(){

		totalGolds = PlayerPrefs.GetInt ("totalGolds");

		goldTime = timeConstant * 1;
		enemyTime = timeConstant * 2;
		timeTime = timeConstant * 3;
		totalTime = timeConstant * 4;

	}

	/// <summary>
	/// Each timer only counts while positive, so it stops just below zero and its row stays
	/// visible.
	/// </summary>
	private void UpdateTimes(){
		if (goldTime > 0.0f)
						goldTime -= Time.deltaTime;
		if (enemyTime > 0.0f)
						enemyTime -= Time.deltaTime;
		if (timeTime > 0.0f)
						timeTime -= Time.deltaTime;
		if (totalTime > 0.0f)
						totalTime -= Time.deltaTime;
				
	}
	public void Setter 	(float imageSize, Texture endBack1, Texture endBack2, Texture unityAdBack, Texture goldT, GUIStyle styleEnd, 
	                     int goldM, int enemyM, int timeM, int bonusM,GUIStyle adStyle, AudioClip gSound){


		// An even size lets the doubling and halving, and the ×1.5 and ÷1.5 with int truncation,
		// return exactly to the start. For example, 15 becomes 16; then 16×2=32 and 32/2=16, and
		// 16×1.5=24 and 24/1.5=16.
		if(styleEnd.fontSize % 2 != 0)
			styleEnd.fontSize++;
		endStyle = styleEnd;
		goldSound = gSound;

		guiImageSize = imageSize;
		// Rows are half an image high; with imageSize 100 the title fills y 0–100, and the gold,
		// enemy, time and bonus rows start at 150, 200, 250 and 300.
		guiSpace = imageSize / 2;
		
		unityAdTexture = unityAdBack;
		backGround1 = endBack1;
		backGround2 = endBack2;
		goldTexture = goldT;

		goldMultiplier = goldM;
		enemyMultiplier = enemyM;
		timeMultiplier = timeM;
		bonusMultiplier = bonusM;	
		adButtonStyle = adStyle;
	}

	public void EndShow (int goldNumber, int enemyKilled, int timeLeft){
		UpdateTimes ();

		GUI.depth = 3;
		GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), backGround1);

		GUI.depth = 2;
		GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), backGround2);

		GUI.depth = 0;
		endStyle.fontSize *= 2;
		endStyle.alignment = TextAnchor.MiddleCenter;

		// A positive timeLeft counts as a completed level; 0 or less shows Game Over.
		if (timeLeft > 0)
						GUI.Label (new Rect (0, 0, Screen.width, guiImageSize), Singleton<Manager>.Instance.getString ("Level Completed"), endStyle);

						else
					GUI.Label (new Rect (0, 0, Screen.width, guiImageSize), Singleton<Manager>.Instance.getString ("Game Over"), endStyle);

		endStyle.fontSize /= 2;
		endStyle.alignment = TextAnchor.MiddleLeft;

		if(goldTime<0.0f){
		GUI.Label(
			new Rect(Screen.width / 5, guiImageSize + (guiSpace * 1), Screen.width / 3, guiSpace), 
			Singleton<Manager>.Instance.getString("Gold"), endStyle);
		GUI.Label(
			new Rect(Screen.width * 0.57f, guiImageSize + (guiSpace * 1), Screen.width / 3, guiSpace), 
			goldNumber + " X " + goldMultiplier + " = " + goldNumber*goldMultiplier, endStyle);
		}

		if(enemyTime<0.0f){
		GUI.Label(
			new Rect(Screen.width / 5, guiImageSize + (guiSpace * 2), Screen.width / 3, guiSpace), 
			Singleton<Manager>.Instance.getString("Enemy"), endStyle);
		GUI.Label(
				new Rect(Screen.width * 0.57f, guiImageSize + (guiSpace * 2), Screen.width / 3, guiSpace), 
				enemyKilled + " X " + enemyMultiplier + " = " + enemyKilled*enemyMultiplier, endStyle);
		}
		if(timeTime<0.0f){

		GUI.Label(
			new Rect(Screen.width / 5, guiImageSize + (guiSpace * 3), Screen.width / 3, guiSpace), 
			Singleton<Manager>.Instance.getString("Time"), endStyle);
		GUI.Label(
			new Rect(Screen.width * 0.57f, guiImageSize + (guiSpace * 3), Screen.width / 3, guiSpace), 
			timeLeft + " X " + timeMultiplier + " = " + timeLeft*timeMultiplier, endStyle);
		}

		if(totalTime < 0.0f) {
			// Only set on a completed level; otherwise it keeps its starting 0, so lost levels add
			// no bonus.
			if(timeLeft > 0){
				levelBonus = bonusMultiplier;
					GUI.Label(
						new Rect(Screen.width/5, guiImageSize + (guiSpace *4), Screen.width/3, guiSpace), 
						Singleton<Manager>.Instance.getString("Bonus"), endStyle);
					GUI.Label(
						new Rect(Screen.width * 0.57f, guiImageSize+(guiSpace*4), Screen.width / 3, guiSpace), 
						""+ levelBonus, endStyle);
					}
				// Both branches recompute and save the total on every GUI pass. With the ad
				// watched, adBonus is added on top, and GoldSounds counts it up to subTotal. The
				// end total is totalGolds + 2 × subTotal, so 500 saved plus a subTotal of 100 ends
				// at 700.
				if(adWatched){
					subTotal = goldNumber*goldMultiplier + enemyKilled*enemyMultiplier + timeLeft*timeMultiplier + levelBonus;
					ftotal = totalGolds + (subTotal+adBonus);
					PlayerPrefs.SetInt ("totalGolds", ftotal);
					GUI.Label(
						new Rect(Screen.width/5, guiImageSize+(guiSpace *5.5f), Screen.width/3, guiSpace), 
						Singleton<Manager>.Instance.getString("Sub Total"), endStyle);
					GUI.Label(
						new Rect(Screen.width * 0.57f,guiImageSize+(guiSpace *5.5f), Screen.width / 3, guiSpace), 
						subTotal+ " + " + adBonus, endStyle);
					GUI.Label(
						new Rect(Screen.width/5, guiImageSize+(guiSpace *7), Screen.width/3, guiSpace), 
						Singleton<Manager>.Instance.getString("Total"), endStyle);
					GUI.Label(
						new Rect(Screen.width * 0.57f, guiImageSize+(guiSpace *7), Screen.width / 3, guiSpace), 
						totalGolds + " + " + (subTotal+adBonus), endStyle);
					GUI.Label(
						new Rect(Screen.width * 0.57f, guiImageSize+(guiSpace *8), Screen.width / 3, guiSpace), 
						"" + ftotal, endStyle);
					
					
				}
				else{
					subTotal = goldNumber*goldMultiplier + enemyKilled*enemyMultiplier + timeLeft*timeMultiplier + levelBonus;
					ftotal = totalGolds + subTotal;
					PlayerPrefs.SetInt ("totalGolds", ftotal);
					GUI.Label(
						new Rect(Screen.width/5, guiImageSize + (guiSpace*5.5f), Screen.width/3, guiSpace), 
						Singleton<Manager>.Instance.getString("Sub Total"), endStyle);
					GUI.Label(
						new Rect(Screen.width * 0.57f, guiImageSize+(guiSpace*5.5f), Screen.width / 3, guiSpace), 
						subTotal +"", endStyle);
					GUI.Label(
						new Rect(Screen.width/5, guiImageSize+(guiSpace*7), Screen.width/3, guiSpace), 
						Singleton<Manager>.Instance.getString("Total"), endStyle);
					GUI.Label(
						new Rect(Screen.width * 0.57f, guiImageSize+(guiSpace*7), Screen.width / 3, guiSpace), 
						totalGolds + " + " + subTotal, endStyle);
					GUI.Label(
						new Rect(Screen.width * 0.57f, guiImageSize+(guiSpace*8), Screen.width / 3, guiSpace), 
						"="+ftotal, endStyle);

					// Shown only while no ad was watched; pressing it turns unityAdEnabled back on
					// and reopens the offer.
					if (Advertisement.IsReady("rewardedVideo") && GUI.Button (new Rect (Screen.width / 5, guiImageSize + (guiSpace * 8), guiSpace, guiSpace), "", adButtonStyle )) {
						unityAdEnabled = true;
					}

				
				}


		}
		
		endStyle.fontSize = (int)(endStyle.fontSize *1.5);
		if(GUI.Button(
			new Rect(Screen.width- (guiImageSize*4), Screen.height - guiImageSize, guiImageSize   *4, guiImageSize), 
			Singleton<Manager>.Instance.getString("Replay"), endStyle)){
			// Replay reloads the current scene; the Main button loads "entrance".
			Application.LoadLevel(Application.loadedLevel );
		}
		if(GUI.Button(
			new Rect(guiSpace, Screen.height - guiImageSize, guiImageSize* 2, guiImageSize), 
			Singleton<Manager>.Instance.getString("Main"), endStyle)){
			Application.LoadLevel("entrance" );
		}
		endStyle.fontSize = (int)(endStyle.fontSize /1.5);

		// The offer panel draws over the totals. Its label and buttons use 66% and 80% of the
		// saved font size, and the size is restored afterward.
		if (Advertisement.IsReady ("rewardedVideo") && totalTime < 0.0f && unityAdEnabled) {
						GUI.depth = 1;
						GUI.DrawTexture (new Rect (Screen.width / 8, Screen.height / 6, Screen.width * 3 / 4, Screen.height * 3 / 4), unityAdTexture);

						GUI.depth = 0;
						endStylefontSize = endStyle.fontSize;
						endStyle.alignment = TextAnchor.UpperCenter;
						endStyle.fontSize = (int)(endStylefontSize * 0.66f);
						GUI.Label (
				new Rect (Screen.width / 8, Screen.height / 4, Screen.width * 3 / 4, Screen.height / 4), 
				Singleton<Manager>.Instance.getString ("Would you like to double your gains?"), endStyle);
						endStyle.fontSize = (int)(endStylefontSize * 0.8f);
						if (GUI.Button (
							new Rect (Screen.width * 0.50f, Screen.height * 0.72f, Screen.width * 0.30f, Screen.height / 6), 
							Singleton<Manager>.Instance.getString ("WATCH"), endStyle)) {
								// Closes the panel at once; the reward arrives later through
								// Manager.adWatched.
								Singleton<Manager>.Instance.ShowRewardedAd ();
								unityAdEnabled = false;
								}

						if (GUI.Button (
							new Rect (Screen.width * 0.18f, Screen.height * 0.72f, Screen.width * 0.30f, Screen.height / 6), 
							Singleton<Manager>.Instance.getString ("DONT WANT"), endStyle)) {
								unityAdEnabled = false;
								}
		
						endStyle.fontSize = endStylefontSize;
						endStyle.alignment = TextAnchor.MiddleLeft;
				}
		else if (Singleton<Manager>.Instance.adWatched) {
				Singleton<Manager>.Instance.adWatched = false;
				adWatched = true;
				countDownGolds = true;
		}

	}
	void Update (){

		if (countDownGolds) {
						StartCoroutine (GoldSounds ());
						countDownGolds = false;

				}

	}

	/// <summary>
	/// Raises adBonus in steps of 41, playing the gold sound and pausing 0.04 s each step, then
	/// sets it exactly to subTotal. With subTotal 100, it shows 40, 81 and 122, then becomes 100.
	/// If subTotal is still 0, the loop is skipped.
	/// </summary>
	IEnumerator GoldSounds () {
				int i = 0;

				while (i < subTotal) {
						i += 40;
						AudioSource.PlayClipAtPoint (goldSound, Camera.main.transform.position);
						adBonus = i;
						yield return new WaitForSeconds (0.04f);
						i++;
				}

				if (adBonus != subTotal)
						adBonus = subTotal;

		}
}
