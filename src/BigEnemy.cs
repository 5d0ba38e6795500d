/*
 * Large enemy that chases the player's ship and fires at it. Start builds the ship's tag from the
 * saved "selectedShip" value. Update finds that ship by tag each frame, turns toward it,
 * accelerates forward and measures the distance. The next frame uses that distance to decide on
 * firing, and Fire sends beams at a fixed interval. Each beam touching it is destroyed and costs
 * one of 60 lives.
 */
using UnityEngine;

public class BigEnemy : MonoBehaviour {

	private Transform target;
	private float fireSpeed = 2.0f;
	private float fallowSpeed = 5.0f;
	/// <summary>
	/// Starts at 100, outside the 80 firing range, so no shot happens until Update has measured the
	/// real distance to the ship. If the ship's tag is no longer found, the last measured value
	/// stays in use.
	/// </summary>
	private float distance = 100.0f;
	private float height = 5.0f;
	private float heightDamping = 2.0f;
	private float rotationDamping = 3.0f;
	
	/// <summary>
	/// Counts down only while in range. Fire shoots once it drops below 0, then resets it to
	/// fireSpeed, giving one beam per 2 s in range. Starting at 0, the first shot comes one frame
	/// after entering range.
	/// </summary>
	private float coolerTime;
	
	public GameObject beamPrefab;
	public GameObject beamPos;
	public GameObject bigExplosion;
	public string targetShipName;
	public AudioClip tinyExpSound;
	
	/// <summary>
	/// Beam hits left before it is destroyed.
	/// </summary>
	private int timeToDie = 60;

	private float maxVelocity = 300;

	void Start () {
		targetShipName = "ship" + PlayerPrefs.GetInt("selectedShip");
		
	}
	void Update () {
		if(distance < 80.0f){
			Fire();
			coolerTime -= Time.deltaTime;
		}

		// 300 is squared speed, about 17.3 units/s; above it, speed drops 10% per frame.
		if(GetComponent<Rigidbody>().velocity.sqrMagnitude > maxVelocity)
		{
			GetComponent<Rigidbody>().velocity *= 0.9f;
		}
		
		if(GameObject.FindGameObjectWithTag(targetShipName)!=null){
			target = GameObject.FindGameObjectWithTag(targetShipName).transform;
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			// The push follows the current facing, and LookAt turns toward the ship afterward, so
			// the thrust direction trails the turn by one frame.
			GetComponent<Rigidbody>().AddForce(transform.forward * 10f, ForceMode.Acceleration);
			transform.LookAt(target);
			distance = Vector3.Distance(transform.position, target.position);
			
		}
	}
	
	
	void OnTriggerEnter(Collider other){
		
		if(other.tag=="beam"){
			timeToDie --;
			Destroy(other.gameObject);
			AudioSource.PlayClipAtPoint (tinyExpSound, Camera.main.transform.position);
			
			if(timeToDie <=0){
				Destroy(gameObject);
				Instantiate(bigExplosion, transform.position, transform.rotation);
			}
			
		}
	}
	void Fire(){
		if (coolerTime < 0.0f){
			GameObject beam = Instantiate(beamPrefab, beamPos.transform.position, beamPos.transform.rotation) as GameObject;
			Beam bScript = beam.GetComponent("Beam") as Beam;
			// The beam inherits this enemy's velocity, so shots keep up with its motion.
			bScript.Go(GetComponent<Rigidbody>().velocity);
			coolerTime = fireSpeed;
		}
	}
}
