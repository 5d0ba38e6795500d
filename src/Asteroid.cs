/*
 * Asteroid that breaks after two Hit calls. Each Update keeps only its yaw and slows its Rigidbody
 * when it is too fast. Explode asks the goldCreatorV2, fetched in Start from the object tagged
 * "scripts", to spawn gold, then leaves an explosion and a sound.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour {

	private goldCreatorV2 crateGoldv2;
	public AudioClip explSound;
	public GameObject asteroidExplosion;
	/// <summary>
	/// Hits left; each Hit takes one, and reaching 0 or less explodes it.
	/// </summary>
	private int asteroidHitTimes = 2;
	private Vector3 velocity;
	private float maxVelocity = 150;

	void Start(){

		crateGoldv2 = GameObject.FindGameObjectWithTag ("scripts").GetComponent<goldCreatorV2 >();


	}
	public void Hit(){

		asteroidHitTimes--;

		if(asteroidHitTimes <= 0){
			Explode();
		}
	}
	void Update(){

		//게임오브젝트의 회전각을 x=0, 현재값의y값, z=0으로 고정해서 regidbody 를 회전시킴

		transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y,0);

		// sqrMagnitude is squared speed, so 150 caps speed near 12.2 units/s. Above that, speed
		// shrinks 10% per frame instead of being clamped.
		if(GetComponent<Rigidbody>().velocity.sqrMagnitude > maxVelocity)
		{
			GetComponent<Rigidbody>().velocity *= 0.9f;
		}

		transform.Rotate(new Vector3(0, transform.rotation.y,0));
	}
	public void Explode(){
		crateGoldv2.crateGolds (transform.position);
		Instantiate (asteroidExplosion, transform.position ,Quaternion.identity);
		AudioSource.PlayClipAtPoint (explSound, Camera.main.transform.position);
		Destroy (gameObject);

	}
	
}
