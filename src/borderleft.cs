/*
 * Moves the ship from the left edge to 20 units inside the right edge, keeping its y and z.
 */
using UnityEngine;

public class borderleft : MonoBehaviour {
	public Transform rightBorder;
	
	void OnTriggerEnter(Collider other) {
		if(other.name == "ship"){
			other.transform.position = new Vector3(rightBorder.position.x-20,other.transform.position.y,other.transform.position.z);
		}
	}
}
