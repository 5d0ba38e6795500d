/*
 * Moves the ship from the top edge to 20 units inside the bottom edge, keeping its x and y.
 */
using UnityEngine;

public class borderup : MonoBehaviour {
	public Transform downBorder;

	void OnTriggerEnter(Collider other) {
		if(other.name == "ship"){
			other.transform.position = new Vector3(other.transform.position.x,other.transform.position.y,downBorder.position.z+20);
		}
	}
}
