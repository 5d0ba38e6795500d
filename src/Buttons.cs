/*
 * Connects on-screen buttons and device tilt to the player's Ship, which Start finds by the tag
 * built from the saved "selectedShip". Fire and SpeedUp only raise flags; the next Update acts on
 * them once and clears them. While the game runs, tilt past a dead zone turns the ship, Escape
 * loads "sections", and no touches pauses its audio. After game over, it zeroes the ship's
 * velocity each frame.
 */
using UnityEngine;


public class Buttons : MonoBehaviour {
	
	GameObject spaceShip;
	RaycastHit rayCastHit;

	public GUIStyle upstyle;
	public GUIStyle dwnstyle;
	public GUIStyle firestyle;
	public bool fire;
	public bool speedUp;

	private float cSpaces;
	private float cRBtns;
	private float cLBtns; 

	private Ship shipScript;
	private bool XorY = true;

		
	void Start () {

		spaceShip = GameObject.FindGameObjectWithTag ("ship" + PlayerPrefs.GetInt ("selectedShip"));

		// Only a stored 2 switches to the tilt y axis; any other value, including 0 when the key
		// is unset, keeps x.
		if (PlayerPrefs.GetInt("XorY") == 2)
			XorY = false;

		shipScript = spaceShip.GetComponent<Ship >();
		
		cSpaces = Screen.width * 0.01875f;
		cRBtns = Screen.width * 0.15f;
		cLBtns = Screen.width * 0.225f;
	}
	void Update(){
		
		if(fire){
			shipScript.Fire();
			//한번만 발사하게...
		}
		if(speedUp){
			shipScript.SpeedUp();
		}

		// Cleared every frame, so each Fire() or SpeedUp() call gives exactly one action in the
		// following Update.
		fire = false;
		speedUp=false;

		if(!shipScript.isGameOver){
			if(Input.GetKeyDown (KeyCode.Escape))
				Application .LoadLevel("sections");

			if(XorY){ //Horizontal Control
				// Tilt within ±0.1 does nothing. The amount passed is always positive, so x = -0.3
				// calls TurnLeft(0.3).
				if(Input.acceleration.x > 0.1){
					shipScript.TurnRight(Input.acceleration.x);
				}
				else if(Input.acceleration.x < -0.1){
					shipScript.TurnLeft(-Input.acceleration.x);
				}
			}
			else {
				if(Input.acceleration.y > 0.1){
					shipScript.TurnRight(Input.acceleration.y);
				}
				else if(Input.acceleration.y < -0.1){
					shipScript.TurnLeft(-Input.acceleration.y);
				}

			}


			if(Input.touchCount == 0 && shipScript !=null ){
				shipScript.audioPause();
			}
			
				
		}
		else{
			shipScript.ZeroVelocity();
		}


	}

	
	public void Fire(){

		fire = true;

	}
	public void SpeedUp(){

		speedUp = true;
					
	}
	
	
}
