/*
 * Plays the pickup sound and destroys the gold when anything not tagged beam touches it.
 */
using UnityEngine;

public class gold : MonoBehaviour {

	public AudioClip goldSound;

	void OnTriggerEnter(Collider other) {
		if(other.tag != "beam"){
	        AudioSource.PlayClipAtPoint(goldSound, Camera.main.transform.position);
			Destroy(gameObject);
		}
	}
}
