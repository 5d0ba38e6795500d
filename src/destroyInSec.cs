using UnityEngine;
public class destroyInSec : MonoBehaviour {
public float totalTimeToDestroy;
	// Update is called once per frame
	void Update () {
		totalTimeToDestroy -= Time.deltaTime;
		if(totalTimeToDestroy<0){
			Destroy(this.gameObject);
		}
	}
}
