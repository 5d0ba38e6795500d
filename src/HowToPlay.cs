/*
 * Shows an instructions screen with immediate-mode GUI. Every frame it draws a stretched
 * background, then the current instruction page over it, then a button that loads the entrance
 * scene. On non-PC builds a second button flips between the two pages; on PC the PC page is shown
 * instead.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour 
{
	public bool isPC = false;

	public GUIStyle btnStyle;
	public Texture2D temp,
			  howTo1, 
			  howTo2,
      howToPc;

  public Texture2D backGround;

	private float 
					cBtnsWidth, 
					cBtnHeight, 
					cSpaces;

	void Start()
	{
		cSpaces = Screen.width * 0.01875f;
		cBtnsWidth = Screen.width * 0.25f;
		cBtnHeight = Screen.height * 0.1f;
		
		btnStyle.fontSize = (int)(Screen.width * 0.05f);

		temp = howTo1;
	}

	void OnGUI()
	{
    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backGround, ScaleMode.StretchToFill, true, 1);

    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), temp);

    if (GUI.Button(new Rect(cSpaces, Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight), " " + Singleton<Manager>.Instance.getString("Main"), btnStyle))
		    Application.LoadLevel("entrance");
		
		if(!isPC)
		{
			// Right alignment applies only to the Next button and is restored afterwards, because
			// btnStyle is shared with the Main button.
			btnStyle.alignment = TextAnchor.MiddleRight;
			if (GUI.Button(new Rect(Screen.width - (cSpaces + cBtnsWidth), Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight), "  " + Singleton<Manager>.Instance.getString("Next"), btnStyle))
		    	if(temp == howTo1)
          temp = howTo2;
        	else
          temp = howTo1;
			btnStyle.alignment = TextAnchor.MiddleCenter;
		}else
			temp = howToPc;
		
		
	}
		
}
