/*
 * Draws the main menu: a full-screen background, three full-width buttons for play, how-to and
 * calibration stacked around the vertical centre, and an Exit button in the bottom-left corner.
 * Labels come from Singleton<Manager>.
 */
using UnityEngine;

public class entranceButtons : MonoBehaviour {
	
	private RaycastHit rayCastHit;
    public GUIStyle btnStyle;

    private bool XorY;
    private float cSpaces;
    private float cBtnsWidth;
    private float cBtnHeight;

    public Texture backGround;
	
	void Start () {
        // Font, gap and button sizes are fractions of the screen, so the layout scales with
        // resolution.
        btnStyle.fontSize = (int)(Screen.width * 0.05f);

        cSpaces = Screen.width * 0.034f;
        cBtnsWidth = Screen.width * 0.2f;
        cBtnHeight = Screen.height * 0.1f;
	}

    void OnGUI() {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backGround, ScaleMode.StretchToFill, true, 1);
		// The buttons are centred on height/2 and offset by one button height plus a gap. At
		// 1280×1000, with cBtnHeight 100 and cSpaces 43.52, Play's top is at 306.48, How To's at
		// 450 and Calibration's at 593.52.
		if(GUI.Button(new Rect(0, (Screen.height/2)-(cBtnHeight+cSpaces)-(cBtnHeight/2), Screen.width, cBtnHeight) , Singleton<Manager>.Instance.getString("Play Game") , btnStyle))
	    {
            Application.LoadLevel("shipselect");
	    }
	    if(GUI.Button(new Rect(0, (Screen.height/2)-(cBtnHeight/2), Screen.width, cBtnHeight) , Singleton<Manager>.Instance.getString("How To Play?") , btnStyle))
	    {
            Application.LoadLevel("howto_mobile");
	    }
	    if(GUI.Button(new Rect(0, (Screen.height/2)+(cBtnHeight+cSpaces)-(cBtnHeight/2), Screen.width, cBtnHeight) , Singleton<Manager>.Instance.getString("Calibration") , btnStyle))
	    {
            Application.LoadLevel("calibration");
	    }
		if(GUI.Button(new Rect(cSpaces, Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight) , Singleton<Manager>.Instance.getString("Exit") , btnStyle))
	    {
            Application.Quit();
	    }

    }
}
