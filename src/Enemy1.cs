/*
 * Enemy that takes six hits and damps its Rigidbody speed each frame. On its last hit it explodes
 * with a size-scaled effect and a sound, then asks the enemyCratorLevel2 on the "scripts" object
 * for mini enemies at its position.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour {
	
	private enemyCratorLevel2 crateEnemyV2;
	public AudioClip explSound;
	public GameObject asteroidExplosion;
	private int asteroidHitTimes = 6;
	private Vector3 velocity;
	private float maxVelocity = 150;
	
	void Start(){
		
		crateEnemyV2 = GameObject.FindGameObjectWithTag ("scripts").GetComponent<enemyCratorLevel2 >();
		
		
	}
	public void Hit(){
		
		asteroidHitTimes--;
		
		if(asteroidHitTimes <= 0){
			Explode();
		}
	}
	void Update(){
		if(GetComponent<Rigidbody>().velocity.sqrMagnitude > maxVelocity)
		{
			GetComponent<Rigidbody>().velocity *= 0.9f;
		}

	}
	public void Explode(){
		// Destroy takes effect at the end of the frame, so the later lines can still read
		// transform.
		Destroy(gameObject);
		GameObject astExp = Instantiate (asteroidExplosion, transform.position , transform.rotation) as GameObject;
		astExp.transform.localScale = astExp.transform.localScale * transform.localScale.x;
		AudioSource.PlayClipAtPoint (explSound, Camera.main.transform.position);
		crateEnemyV2.CrateMiniEnemy (transform.position);
		
	}
}
