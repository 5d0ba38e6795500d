/*
 * Moves the ship from the bottom edge to 20 units inside the top edge, keeping its x and y.
 */
using UnityEngine;

public class borderdown : MonoBehaviour {
	public Transform upBorder;

	void OnTriggerEnter(Collider other) {
		if(other.name == "ship"){
			other.transform.position = new Vector3(other.transform.position.x,other.transform.position.y,upBorder.position.z-20);
		}
	}
}
