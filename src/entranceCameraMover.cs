/*
 * Gives the body one forward push and one spin about the vertical axis at start, and physics
 * carries the motion afterwards.
 */
using UnityEngine;

public class entranceCameraMover : MonoBehaviour {

	public float forwardSpeed = 40.0f;
	public float rotateSpeed = 4.0f;

	void Start () {
		this.GetComponent<Rigidbody>().AddForce(this.transform.forward * forwardSpeed, ForceMode.Acceleration);
		this.GetComponent<Rigidbody>().AddTorque(Vector3.up * rotateSpeed, ForceMode.Acceleration);
	}

}
