/*
 * Seeds first-run save values when no ship is selected, and sends the player to calibration until
 * the tilt-axis preference holds 1 or 2.
 */
using UnityEngine;

public class entranceFirstUseControl : MonoBehaviour {

	void Start () {
		if(PlayerPrefs.GetInt("selectedShip") < 1){
			PlayerPrefs.SetInt("selectedShip", 1);						//it will select first spaceship
			PlayerPrefs.SetInt("totalGolds", 1000);						//it will give 1000 golds
			PlayerPrefs.SetInt("shipNumber", 1);						//it will take one ship to player
			PlayerPrefs.SetInt("levelNumber", 1);						//it will open first level
		}

		if(PlayerPrefs.GetInt("XorY") != 1 && PlayerPrefs.GetInt("XorY") != 2){		//if game is opened first time , the device is calibrated
			Application.LoadLevel("calibration");				
		}
	}
}
