/*
 * Runs the tilt calibration screen, where tilting the device slides the object sideways into
 * targets and each scored hit votes on which accelerometer axis did the steering. A hit decrements
 * XorY when the y reading is within ±0.5 and increments it when x is. Once the countdown reaches
 * zero, Update saves 2 for a negative total or 1 for a positive one under the "XorY" preference
 * and marks calibration done, and OnGUI then schedules the return to the entrance.
 */
using UnityEngine;
using System.Collections;

public class caliration : MonoBehaviour {
	public Texture2D background;
	public GUIStyle calibrateStyle;
	public Transform target;
	public GameObject explosion;
	public AudioClip ExpSound;
	public GUIStyle btnStyle;
	
	private float cBtnsWidth;
	private float cBtnHeight;
	private float cSpaces;

	/// <summary>
	/// Every trigger decrements this, but only hits made while it is 3, 2 or 1 are scored, so the
	/// first hit is a warm-up and three hits vote.
	/// </summary>
	private int timesHitLeft = 4;
	public int XorY;
	private bool notCalibrated = true;

	void Start () {
		btnStyle.fontSize = (int)(Screen.width * 0.05f);
		cSpaces = Screen.width * 0.01875f;
		cBtnsWidth = Screen.width * 0.25f;
		cBtnHeight = Screen.height * 0.1f;

		explosion.transform.localScale *= 0.25f;
		calibrateStyle.fontSize = (int)(Screen.width * 0.04f);
	}
	
	void Update () {
		// The arrow keys move the object one unit per frame within the same [-15, 15] range as
		// tilting.
		if (Input.GetKey(KeyCode.RightArrow)) {
			transform.position = new Vector3(Mathf.Clamp(transform.position.x+1, -15, 15),transform.position.y,transform.position.z);
		}
		if (Input.GetKey(KeyCode.LeftArrow)) {		
			transform.position = new Vector3(Mathf.Clamp(transform.position.x-1, -15, 15),transform.position.y,transform.position.z);
		}

		// Either axis moves x while its reading is within ±0.5, so a tilt of 0.2 moves the object
		// 3 units per frame whichever axis carries it, and x stays within [-15, 15].
		if (Input.acceleration.y < 0.5f) {
			if (Input.acceleration.y > -0.5f) {
				transform.position = new Vector3(Mathf.Clamp(transform.position.x + (Input.acceleration.y * 15f), -15f, 15f),transform.position.y,transform.position.z);
			}
		}
		if (Input.acceleration.x < 0.5f) {
			if (Input.acceleration.x > -0.5f) {
				transform.position = new Vector3(Mathf.Clamp(transform.position.x + (Input.acceleration.x * 15f), -15f, 15f),transform.position.y,transform.position.z);
			}
		}

		transform.LookAt(target);


		if (notCalibrated) {
			if(timesHitLeft <= 0){
				if (XorY < 0){
					PlayerPrefs.SetInt("XorY", 2);
				}
				else if (XorY > 0){
					PlayerPrefs.SetInt("XorY", 1);
				}
				else {
					// A zero total, for instance when both axes were in range on every scored hit,
					// restarts calibration.
					Application.LoadLevel("calibration");
				}
				
				// Clearing the flag makes this branch run once and lets OnGUI start loadMain.
				notCalibrated = false;
			}
		}

	}

	IEnumerator loadMain(){

		yield return new WaitForSeconds(4);


		Application.LoadLevel("entrance");
	}
	
	void OnTriggerEnter(Collider other) {
		if(timesHitLeft < 4 && timesHitLeft > 0){
			Instantiate (explosion, new Vector3(0, transform.position.y, transform.position.z), transform.rotation);
			AudioSource.PlayClipAtPoint(ExpSound, Camera.main.transform.position);
			if (Input.acceleration.y < 0.5f) {
				if (Input.acceleration.y > -0.5f) {
					XorY--;
				}
			}
			if (Input.acceleration.x < 0.5f) {
				if (Input.acceleration.x > -0.5f) {
					XorY++;
				}
			}
		}
		timesHitLeft--;
	}

	void OnGUI() {
		if(!notCalibrated)
			StartCoroutine(loadMain());

		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background,ScaleMode.StretchToFill,true,1);
		// The font is halved only for the instruction label and restored right after, so the
		// count and status labels use the full size.
		int fontSize = calibrateStyle.fontSize;
		calibrateStyle.fontSize = fontSize/2;
		GUI.Label(new Rect(Screen.width/3,Screen.height/5,Screen.width/3,Screen.height/4),Singleton<Manager>.Instance.getString("Tile Your Device to Move the Ship!"), calibrateStyle);
		calibrateStyle.fontSize = fontSize;
		// Shows the remaining scored hits, 3 down to 1, once the warm-up hit has happened.
		if(timesHitLeft < 4 && timesHitLeft > 0){
			GUI.Label(new Rect(Screen.width/3,Screen.height/3,Screen.width/3,Screen.height/3)," " + timesHitLeft,calibrateStyle);
		}
		else if(timesHitLeft <= 0){
			GUI.Label(new Rect(Screen.width/3,Screen.height/3,Screen.width/3,Screen.height/3),Singleton<Manager>.Instance.getString("Calibrated"),calibrateStyle);
		}

		if(GUI.Button(new Rect(cSpaces, Screen.height - cBtnHeight, cBtnsWidth, cBtnHeight) ," " + Singleton<Manager>.Instance.getString("Main") , btnStyle)){
			// Leaving early saves 1, so entranceFirstUseControl does not send the player straight
			// back here.
			if(notCalibrated){
				PlayerPrefs.SetInt("XorY", 1);
			}
			Application.LoadLevel("entrance");
		}
	}
}
