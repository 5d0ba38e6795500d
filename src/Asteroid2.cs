/*
 * Tougher asteroid variant that needs four hits. Each frame it is held on the y = 0 plane with
 * yaw-only rotation, and its speed is damped. Explode spawns an explosion scaled to its size,
 * plays a sound, removes it and asks goldCreatorV2 for gold with two extra arguments of 20.
 */
using UnityEngine;

public class Asteroid2 : MonoBehaviour {
	
	private goldCreatorV2 crateGoldv2;
	public AudioClip explSound;
	public GameObject asteroidExplosion;
	private int asteroidHitTimes = 4;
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
		// Pins height to 0 every frame, so collisions and forces cannot lift it off the play
		// plane.
		transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
		
		if(GetComponent<Rigidbody>().velocity.sqrMagnitude > maxVelocity)
		{
			GetComponent<Rigidbody>().velocity *= 0.9f;
		}

	}
	public void Explode(){

		GameObject astExp = Instantiate (asteroidExplosion, transform.position , transform.rotation) as GameObject;
		// The explosion grows with the asteroid's x scale; an asteroid at scale 3 gets an
		// explosion three times its prefab size.
		astExp.transform.localScale = astExp.transform.localScale * transform.localScale.x;
		AudioSource.PlayClipAtPoint (explSound, Camera.main.transform.position);
		Destroy (gameObject);
		// Runs after Destroy, which Unity defers to the end of the frame, so transform.position is
		// still readable here.
		crateGoldv2.crateGolds (transform.position, 20 ,20);
		
	}
	
}
