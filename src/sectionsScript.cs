/*
 * Draws the level menu and handles unlocking levels with saved gold. PlayerPrefs holds the
 * progress: levelNumber is the highest unlocked level and totalGolds is the balance, and both are
 * read and written here directly. Clicking a locked level opens an unlock dialog through
 * UnlockLevel, and its OK button pays and saves the new level. The dialog can offer a rewarded
 * video. Once the Manager singleton reports the ad as watched, OnGUI raises a local flag and
 * Update starts a coroutine that adds the reward in steps with a coin sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class sectionsScript : MonoBehaviour
{
	Vector2 scrollPos=Vector2.zero;
	Vector2 scrollPos2;

	/// <summary>
	/// These sizes use the screen size when the component is created; four buttons of 18% width
	/// with 2% gaps span 78% of the width, centred.
	/// </summary>
	float spaceBetweenButtons = Screen.width * 0.02f;
	float buttonWidth = Screen.width * 0.18f;
	float buttonHeight = Screen.height * 0.62f;
	public GUIStyle button1, button2, button3, button4, kilitStyle, btnBackStyle, totalGoldStyle, rightButtonStyle, leftButtonStyle,unityAdStyle,unityAdTexture;
	public Texture backGround;
    public Texture unlockBack;
    public Texture unityAdBack;
	float
		guiSpace,
		guiImageSize;
	float
		 cSpaces,
		 cBtnsWidth,
		 cBtnHeight;
	/// <summary>
	/// Costs are in gold; unlockLevelNo and unlockCost carry the pending unlock from UnlockLevel to
	/// the dialog's OK button.
	/// </summary>
	int 
		levelNumber, 
		level2Cost =  2500,
		level3Cost = 5000,
		level4Cost = 7500,
		adFontSize = 20,
        unlockLevelNo,unlockCost;
    /// <summary>
    /// unLockMode swaps the level buttons for the unlock dialog, needSomeGold hides them and shows
    /// the ad prompt, and adWatched hands the reward from OnGUI to Update.
    /// </summary>
    bool unLockMode = false;
    bool needSomeGold = false;
    bool adWatched =false;
    public AudioClip goldSound;

	// Use this for initialization
	void Start()
	{
		// On a first run the key is missing and GetInt returns 0, so only level 1 opens.
		loadLevelNumber();
		cSpaces = Screen.width * 0.01875f; // 15
		cBtnsWidth = Screen.width * 0.25f;
		cBtnHeight = Screen.height * 0.1f;
		btnBackStyle.fontSize = (int)(Screen.width * 0.05f);
		totalGoldStyle.fontSize = (int)(Screen.width * 0.025f);
		kilitStyle.fontSize = (int)(Screen.width * 0.020f);
		guiImageSize = Screen.width * 0.38f;
		unityAdStyle.fontSize= (int)(Screen.width * 0.024f);
		
	}
	void loadLevelNumber()
	{
		levelNumber = PlayerPrefs.GetInt("levelNumber");
	}
	void Update()
	{
        // The flag is cleared right away, so one handoff starts the coroutine only once.
        if (adWatched)
        {
            StartCoroutine(GoldSounds());
            adWatched = false;
        }
		  
    }
	
	void OnGUI()
	{
		if (!unLockMode)
		{
		// Every level button is hidden while the ad prompt is up.
		if (!needSomeGold && GUI.Button(new Rect(Screen.width / 2 - spaceBetweenButtons * 1.5f - buttonWidth * 2, Screen.height * 0.2f, buttonWidth, buttonHeight), string.Empty, button1))
		{
			Application.LoadLevel("level1");
		}
		if (!needSomeGold && GUI.Button(new Rect(Screen.width / 2 - spaceBetweenButtons / 2 - buttonWidth, Screen.height * 0.2f, buttonWidth, buttonHeight), string.Empty, button2))
		{
			// The level opens only if levelNumber reaches it; otherwise the click goes to the
			// unlock dialog.
			if (levelNumber >= 2)
			{
				Application.LoadLevel("level2");
			}
			else
			{
				UnlockLevel(level2Cost ,2);				
			}
		}
        // Locked levels get a second button drawn over them showing the cost; its click result is
        // not read, so it only displays.
        if (levelNumber < 2)
        {
            GUI.Button(new Rect(Screen.width / 2 - spaceBetweenButtons / 2 - buttonWidth, Screen.height * 0.2f, buttonWidth, buttonHeight), string.Empty + level2Cost, kilitStyle);
        }
		if (!needSomeGold && GUI.Button(new Rect(Screen.width / 2 + spaceBetweenButtons / 2, Screen.height * 0.2f, buttonWidth, buttonHeight), string.Empty, button3))
		{
			if (levelNumber >= 3)
			{
				Application.LoadLevel("level3");
			}
			else
			{
				UnlockLevel(level3Cost ,3);				
			}
		}
        if (levelNumber < 3)
        {
            GUI.Button(new Rect(Screen.width / 2 + spaceBetweenButtons / 2, Screen.height * 0.2f, buttonWidth, buttonHeight), string.Empty + level3Cost, kilitStyle);
        }
		if (!needSomeGold && GUI.Button(new Rect(Screen.width / 2 + spaceBetweenButtons * 1.5f + buttonWidth, Screen.height * 0.2f, buttonWidth, buttonHeight), string.Empty, button4))
		{
			if (levelNumber >= 4)
			{
				Application.LoadLevel("level4");
			}
			else
			{
				UnlockLevel(level4Cost ,4);				
			}
		}
        if (levelNumber < 4)
        {
            GUI.Button(new Rect(Screen.width / 2 + spaceBetweenButtons * 1.5f + buttonWidth, Screen.height * 0.2f, buttonWidth, buttonHeight), string.Empty + level4Cost, kilitStyle);
        }
        
    }
    else
    {
        	GUI.DrawTexture(new Rect(Screen.width/4,Screen.height/4,Screen.width/2,Screen.height/2),unlockBack);
			// The font and size are saved so that the smaller default-font style used for the
			// dialog text is restored before the OK button.
			int currGuiStyleFontSize = btnBackStyle.fontSize;
			Font currGuiStyleFont = btnBackStyle.font;
			btnBackStyle.font = null;
			btnBackStyle.fontSize = btnBackStyle.fontSize * 3 / 4;
			btnBackStyle.alignment =TextAnchor.MiddleCenter;
			GUI.Button(new Rect(Screen.width/3,Screen.height *2 / 3 - cBtnHeight *3,Screen.width/3,cBtnHeight), Singleton<Manager>.Instance.getString("Unlock"), btnBackStyle);
			// UnlockLevel leaves unlockLevelNo at 0 when gold is short, so the level name appears
			// only for an affordable unlock; 3000 gold on level 3 (5000) shows the message.
			if (unlockLevelNo > 1)
            {
                GUI.Button(new Rect(Screen.width/3,Screen.height *2 / 3 - cBtnHeight *2,Screen.width/4,cBtnHeight), Singleton<Manager>.Instance.getString("Level")+ " "+unlockLevelNo, btnBackStyle);
            }
            else
            {
                GUI.Button(new Rect(Screen.width/3,Screen.height *2 / 3 - cBtnHeight *2,Screen.width/4,cBtnHeight), Singleton<Manager>.Instance.getString("More Golds Needed!"), btnBackStyle);   
            }
			// The ad button appears only when a rewarded video is loaded, and it opens the prompt.
			if (Advertisement.IsReady("rewardedVideo"))
            if( GUI.Button(new Rect(Screen.width*.65f,Screen.height *2 / 3 - cBtnHeight *2,cBtnHeight,cBtnHeight),string.Empty,
            unityAdTexture))
            {
               needSomeGold=true;
            }
			btnBackStyle.fontSize =currGuiStyleFontSize;
			btnBackStyle.font = currGuiStyleFont;
			if (GUI.Button(new Rect(Screen.width/3,Screen.height *2 / 3 - cBtnHeight ,Screen.width/3,cBtnHeight), "<"+ Singleton<Manager>.Instance.getString("OK") +">", btnBackStyle))
	        {
	            unLockMode=false;
	            // OK always closes the dialog but deducts only for an unlock that UnlockLevel found
	            // affordable and the balance still covers: 6000 gold on level 3 leaves 1000 and
	            // saves 3, which also opens level 2, since the buttons compare with >=.
	            if (unlockLevelNo > 1 && PlayerPrefs.GetInt("totalGolds") >= unlockCost)
			    {
			        PlayerPrefs.SetInt("totalGolds",PlayerPrefs.GetInt("totalGolds") - unlockCost);
			        PlayerPrefs.SetInt("levelNumber",unlockLevelNo);
			        unlockLevelNo =0 ;
			        unlockCost =0;
			        // Reloading makes the unlocked button start its level on the next click.
			        loadLevelNumber();
			    }
	        }
			btnBackStyle.alignment = TextAnchor.UpperLeft;
    }
    	//background
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), backGround, ScaleMode.StretchToFill, true, 1);
		// back btn
		if (GUI.Button(new Rect(cSpaces, Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight),  " " + Singleton<Manager>.Instance.getString("Back"), btnBackStyle))
		{
			Application.LoadLevel("shipselect");
		}
		//golds
		GUI.Label(new Rect(Screen.width / 2 - guiImageSize / 4, 0, guiImageSize / 2, totalGoldStyle.fontSize * 3.6f), string.Empty + PlayerPrefs.GetInt("totalGolds"), totalGoldStyle);
		// WATCH and DONT WANT both close the prompt and the unlock dialog; a video that stops
		// being ready closes the prompt, so the level buttons show again.
		if (!Advertisement.IsReady("rewardedVideo")) needSomeGold = false;
		if (Advertisement.IsReady("rewardedVideo") && needSomeGold)
        {
           GUI.depth =1;
           GUI.DrawTexture(new Rect(Screen.width/8,Screen.height/6,Screen.width*3/4,Screen.height*3/4),unityAdBack);
            GUI.depth =0;
           GUI.Label(new Rect(Screen.width/8,Screen.height/4,Screen.width*3/4,Screen.height/6),
                Singleton<Manager>.Instance.getString("Do you need some golds?"),unityAdStyle);
            if( GUI.Button(new Rect(Screen.width*.5f,Screen.height*.66f,Screen.width*.3f,Screen.height/6),
                Singleton<Manager>.Instance.getString("WATCH"),unityAdStyle) )
            {
                Singleton<Manager>.Instance.ShowRewardedAd();
                needSomeGold=false;
				unLockMode=false;
            }
            if( GUI.Button(new Rect(Screen.width*.18f,Screen.height*.66f,Screen.width*.3f,Screen.height/6),
                Singleton<Manager>.Instance.getString("DONT WANT"),unityAdStyle) )
            {
                needSomeGold=false;
				unLockMode=false;
            }
        
        }
        else if (Singleton<Manager>.Instance.adWatched)
        {
            Singleton<Manager>.Instance.adWatched = false;
            adWatched = true;
        } 
	}
    /// <summary>
    /// Any click opens the dialog, but the level number is recorded only when the balance covers
    /// the cost, and is 0 otherwise, which decides what the dialog shows and what OK saves.
    /// </summary>
    void UnlockLevel(int cost , int levelNo)
    {
        unLockMode =true;
		unlockCost = cost;
        int coins = PlayerPrefs.GetInt("totalGolds");
        if (coins >= cost )
        {
        unlockLevelNo = levelNo;
           
        }
        else
        {
            unlockLevelNo = 0;
        }
        
    }
    IEnumerator GoldSounds()
    {
        // Twenty steps of 10 gold, 0.04 s apart, give 200 gold over about 0.8 s, saved at every
        // step.
        for (int i = 0 ; i< 20 ; i++)
        {  
             AudioSource.PlayClipAtPoint(goldSound, Camera.main.transform.position);
            PlayerPrefs.SetInt("totalGolds",PlayerPrefs.GetInt("totalGolds")+10);
            yield return new WaitForSeconds(0.04f);
        }
    }
}
