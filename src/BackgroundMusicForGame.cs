/*
 * On Awake, destroys the object named "_backgroundmusic" if one exists, stopping its music in this
 * scene.
 */
using UnityEngine;

public class BackgroundMusicForGame : MonoBehaviour {

	
	void Awake () {
		GameObject bgMusic = GameObject.Find("_backgroundmusic");
		if(bgMusic != null)
			Destroy (bgMusic.gameObject);
	}
}
