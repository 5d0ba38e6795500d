/*
 * Projectile fired by ships and enemies. Start pushes it once along -forward at beamVelocity, and
 * Go adds the shooter's velocity. On trigger contact, objects named dwn, lft, rgt or ups remove
 * it. Targets tagged asteroid, miniEnemy or big_enemy get Hit on whichever of Asteroid, Asteroid2,
 * Enemy1 or MiniEnemy they carry.
 */
using UnityEngine;

public class Beam : MonoBehaviour {
	
	public GameObject tinyExplosion;
	public AudioClip tinyExpSound;
	public int beamVelocity = 100;

	public void Go(Vector3 shipVelocity){
		
		// The shooter calls Go right after Instantiate, before this object's Start, so the
		// inherited velocity and one unit along forward are applied as an instant change first.
		GetComponent<Rigidbody>().AddForce(transform.forward + shipVelocity, ForceMode.VelocityChange);
	}
	void Start(){
		GetComponent<Rigidbody>().AddForce (transform.forward * -beamVelocity, ForceMode.Acceleration);	
	}
	
	void OnTriggerEnter(Collider other){

		if (other.name == "dwn" || other.name == "lft" || other.name == "rgt" || other.name == "ups")
						Destroy (gameObject);
	
		if(other.tag=="asteroid" || other.tag=="miniEnemy" || other.tag =="big_enemy"){
			Instantiate(tinyExplosion, transform.position, transform.rotation);
			Asteroid aScript = other.GetComponent("Asteroid") as Asteroid ;

			Asteroid2 a2Script = other.GetComponent("Asteroid2") as Asteroid2 ;
			Enemy1 eScript = other.GetComponent("Enemy1") as Enemy1 ;
			MiniEnemy mScript = other.GetComponent("MiniEnemy") as MiniEnemy ;
			
			// A tagged collider with none of these scripts only gets the small explosion; the beam
			// itself survives and keeps flying.
			if(aScript != null || a2Script != null || eScript != null || mScript != null){
				if(aScript != null)
					aScript.Hit();
				if(a2Script != null)
					a2Script.Hit();
				if(eScript != null)
					eScript.Hit();
				if(mScript != null)
					mScript.Hit();

				AudioSource.PlayClipAtPoint (tinyExpSound, Camera.main.transform.position);
				Destroy(gameObject);
			}			
		}
		
		
	}
	
}
