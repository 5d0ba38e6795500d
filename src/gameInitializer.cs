/*
 * Spawns the ship prefab that matches the saved selectedShip number (1 to 6) at the origin.
 */
using UnityEngine;

public class gameInitializer : MonoBehaviour {
    private string shipName;
    public GameObject ship1;
	public GameObject ship2;
	public GameObject ship3;
	public GameObject ship4;
	public GameObject ship5;
	public GameObject ship6;
	
	void Start () {
		Vector3 wantedPos = Vector3.zero;
		Quaternion rotation = Quaternion.identity;

		GameObject ship = null;
		// A selectedShip value outside 1 to 6 leaves ship null at the rename below.
		if(PlayerPrefs.GetInt("selectedShip") == 1){
			ship = Instantiate(ship1, wantedPos, rotation) as GameObject;

		}else if(PlayerPrefs.GetInt("selectedShip") == 2){
			ship = Instantiate(ship2, wantedPos, rotation) as GameObject;
			
		}else if(PlayerPrefs.GetInt("selectedShip") == 3){
			ship = Instantiate(ship3, wantedPos, rotation) as GameObject;
			
		}else if(PlayerPrefs.GetInt("selectedShip") == 4){
			ship = Instantiate(ship4, wantedPos, rotation) as GameObject;
			
		}else if(PlayerPrefs.GetInt("selectedShip") == 5){
			ship = Instantiate(ship5, wantedPos, rotation) as GameObject;
			
		}else if(PlayerPrefs.GetInt("selectedShip") == 6){
			ship = Instantiate(ship6, wantedPos, rotation) as GameObject;
		}

		// Instantiate adds a "(Clone)" suffix, and the border scripts match the exact name "ship"
		// before wrapping it, so the rename is needed.
		ship.name = "ship";
	}
}
