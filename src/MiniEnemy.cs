/*
 * A small enemy that explodes after a set number of hits, leaving an explosion scaled to its size,
 * a sound and gold. Each frame it keeps its rigidbody speed within a band. On level4 it also
 * chases the selected ship by turning to face it and accelerating forward.
 */
using UnityEngine;

public class MiniEnemy : MonoBehaviour {
  private Transform target;
  public string targetShipName;
  private goldCreatorV2 crateGoldv2;
  public AudioClip explSound;

  public GameObject asteroidExplosion;

  private Vector3 velocity = Vector3.zero;

  private float fallowSpeed = 5.0f;

  public float distance = 10.0f;
  public float rotationDamping = 0.003f;
  

  
  
  private int asteroidHitTimes = 1;

  private float minVelocity = 20f, maxVelocity = 1500f;

  void Start()
  {
    crateGoldv2 = GameObject.FindGameObjectWithTag("scripts").GetComponent<goldCreatorV2>();
    targetShipName = "ship" + PlayerPrefs.GetInt("selectedShip");
  }

  public void Hit() 
  {

    asteroidHitTimes--;

    // With asteroidHitTimes starting at 1, the first Hit explodes it.
    if(asteroidHitTimes <= 0)
      Explode();
  }

  private void FallowTheShip()
  {
    if(GameObject.FindGameObjectWithTag(targetShipName) != null)
    {
      target = GameObject.FindGameObjectWithTag(targetShipName).transform;

      float wantedRotationAngle = target.eulerAngles.y;
      float currentRotationAngle = transform.eulerAngles.y;
      
      currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
      
      GetComponent<Rigidbody>().AddForce(transform.forward * 10.0f, ForceMode.Acceleration);
      
      transform.LookAt(target);
    }
  }

  void Update () 
  {
    if(Application.loadedLevelName == "level4")
      FallowTheShip(); 
    
    // sqrMagnitude is speed squared, so the band is roughly 4.5 to 38.7 units per second; below it
    // speed grows 10% per frame, and above it speed shrinks 6% per frame.
    if( GetComponent<Rigidbody>().velocity.sqrMagnitude < minVelocity ) {
      GetComponent<Rigidbody>().velocity *= 1.10f;
    }
        
    if( GetComponent<Rigidbody>().velocity.sqrMagnitude > maxVelocity ) {
      GetComponent<Rigidbody>().velocity *= 0.94f;
    }
    
  }

  public void Explode() 
  {
    // Destroy takes effect at the end of the frame, so transform is still readable below.
    Destroy(gameObject);

    GameObject tempExplosion = (GameObject)Instantiate(asteroidExplosion, transform.position, transform.rotation);
    tempExplosion.transform.localScale = tempExplosion.transform.localScale * transform.localScale.x;

    AudioSource.PlayClipAtPoint(explSound, Camera.main.transform.position);
    crateGoldv2.crateGolds(transform.position, 2, 4);
    
  }
}
