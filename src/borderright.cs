/*
 * Moves the ship from the right edge to 20 units inside the left edge, keeping its y and z.
 */
using UnityEngine;

public class borderright : MonoBehaviour {
	public Transform leftBorder;
	
	void OnTriggerEnter(Collider other) {
		if(other.name == "ship"){
			other.transform.position = new Vector3(leftBorder.position.x+20,other.transform.position.y,other.transform.position.z);
		}
	}
}
