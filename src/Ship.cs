/*
 * A ship steered either by keys read in Update or by touch controls calling its public methods.
 * Turning and thrust act as accelerations on the rigidbody, and firing spawns one to four beams
 * according to gunPower, limited by a cooldown. After spawning or a crash, the ship spends
 * timeForCration seconds in a state where trigger contacts are ignored. Hitting an asteroid or
 * mini enemy, or taking a third enemy beam hit, costs a life through guiControl, and touching gold
 * adds gold.
 */
using UnityEngine;


public class Ship : MonoBehaviour {



  //key bindings
  public string keyTurnLeft;
  public string keyTurnRight;
  public string keyThrust;
  public string keyReverseThrust;
  public string keyFire;

  //other stuff
  public float thrustTurnPower;
  public float thrustPower;
  public int gunPower;
  public float drag;

  //boosters
  public GameObject boostersPrefab;
  public GameObject boostersPos;
    
  //bullet
  public GameObject beamPrefab;
  public GameObject beamPos;
  public GameObject beamPos2;
  
  public GameObject shipExplosion;
  
  public AudioClip shotSound;
  
  private AudioSource source;
  private guiController guiControl;
  
  // it stores the time it takes to shoot
  private float coolerTime;
  
  // it stores the last created boosters
  private Rigidbody instanBooster;
  private bool isInstanBoosterExists = false;
  
  // it stores type of beam
  private Beam beamObj;
  
  // fire speed
  private float fireSpeed = 0.2f;
  
  // it is used to determine resart game
  public bool isGameOver = false;
  /// <summary>
  /// Enemy beam hits left before the ship is destroyed; it is reset to 3 after each loss.
  /// </summary>
  private float countToDie = 3.0f;

  /// <summary>
  /// While this is true, OnTriggerEnter ignores every contact; Update counts timeForCration down
  /// and then clears it.
  /// </summary>
  public bool isOnCration = true;
  public float timeForCration = 4.0f;
  
  void Start () 
  {
     
    source= gameObject.AddComponent<AudioSource>();
    source.clip = shotSound;

    // guiControl is set only when an object tagged scripts exists; the gold and hit handling below
    // both use it.
    if(GameObject.FindGameObjectWithTag("scripts") != null)
      guiControl = GameObject.FindGameObjectWithTag("scripts").GetComponent<guiController>();

    // Starting the cooldown at fireSpeed means the first shot is possible 0.2 seconds after start.
    coolerTime = fireSpeed;
    GetComponent<Rigidbody>().drag = drag;

  }
	
  void Update () 
  {
    if(isOnCration)
    {

      timeForCration -= Time.deltaTime;
      
      // Once the timer passes zero, the grace state ends and the timer is refilled to 4, so the
      // next crash gets a full period again.
      if(timeForCration < 0f)
      {
        
        isOnCration = false;
        timeForCration = 4.0f;
      }
    }
    //decrementing the cooler timer
    coolerTime -= Time.deltaTime;
    // Keys are read only while isGameOver is false; the grace timer and the cooldown keep running
    // either way.
    if(!isGameOver)
    {
      // Left wins if both turn keys are held; with neither held, angular velocity is zeroed so the
      // ship stops spinning at once.
      if(Input.GetKey(keyTurnLeft))
        TurnLeft(0.1f);
      else
      if(Input.GetKey(keyTurnRight))
        TurnRight(0.1f);
      else
        //no turning key held, 0 angular velocity
        ZeroVelocity();
      if(Input.GetKey(keyThrust))
        SpeedUp();
      else
      if(Input.GetKey(keyReverseThrust))
        SpeedDown();
      if(Input.GetKey(keyFire))
        Fire();
    }
  } 
  
  void StartBoosters()
  {
    GameObject tempBoosters = (GameObject)Instantiate(boostersPrefab, boostersPos.transform.position, boostersPos.transform.rotation);
    instanBooster = tempBoosters.GetComponent<Rigidbody>();
  }
  
  public void Fire()
  {
    
    //check cooler timers
    if(coolerTime < 0)
    {
      //t1
      if(gunPower == 1)
      {
        
        GameObject beamTemp = (GameObject)Instantiate(beamPrefab, beamPos.transform.position, beamPos.transform.rotation);
        beamObj = beamTemp.GetComponent("Beam") as Beam;
        // Each beam is handed the ship's current velocity.
        beamObj.Go(GetComponent<Rigidbody>().velocity);
        //reset the cooler
        coolerTime = fireSpeed;
      }
      //TF-1
      if(gunPower == 2)
      {
        
        GameObject beamTemp = (GameObject)Instantiate(beamPrefab, beamPos.transform.position, beamPos.transform.rotation);
        beamObj = beamTemp.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);

        GameObject beamTemp2 = (GameObject)Instantiate(beamPrefab, beamPos2.transform.position, beamPos2.transform.rotation);
        beamObj = beamTemp2.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);
        
        //reset the cooler
        coolerTime = fireSpeed;
      }
      //Zetta
      if(gunPower == 3)
      {
        // main gun
        GameObject beamTemp = (GameObject)Instantiate(beamPrefab, beamPos.transform.position, beamPos.transform.rotation);
        beamObj = beamTemp.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);
        
        // middle gun
        GameObject beamTemp2 = (GameObject)Instantiate(beamPrefab, beamPos2.transform.position, beamPos2.transform.rotation);
        beamObj = beamTemp2.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);
        
        Vector3 newPosition = beamPos2.transform.position;
        // The third beam copies the second muzzle, placed 0.2 units lower.
        newPosition.y -= 0.2f;
        GameObject beamTemp3 = (GameObject)Instantiate(beamPrefab, newPosition, beamPos2.transform.rotation);
        beamObj = beamTemp3.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);
        
        //reset the cooler
        coolerTime = fireSpeed;
      }

      if(gunPower == 4)
      {
        // main gun
        GameObject beamTemp = (GameObject)Instantiate(beamPrefab, beamPos.transform.position, beamPos.transform.rotation);
        beamObj = beamTemp.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);
        
        // middle gun
        GameObject beamTemp2 = (GameObject)Instantiate(beamPrefab, beamPos2.transform.position, beamPos2.transform.rotation);
        beamObj = beamTemp2.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);
        
        // gunPower 4 adds a lowered copy of each muzzle, giving four beams in all.
        Vector3 newPosition = beamPos.transform.position;
        newPosition.y -= 0.2f;
        GameObject beamTemp3 = (GameObject)Instantiate(beamPrefab, newPosition, beamPos.transform.rotation);
        beamObj = beamTemp3.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);

        Vector3 newPosition2 = beamPos2.transform.position;
        newPosition2.y -= 0.2f;
        GameObject beamTemp4 = (GameObject)Instantiate(beamPrefab, newPosition2, beamPos2.transform.rotation);
        beamObj = beamTemp4.GetComponent("Beam") as Beam;
        beamObj.Go(GetComponent<Rigidbody>().velocity);

        //reset the cooler
        coolerTime = fireSpeed;
      }
      
      //the shot has been fired, play sound
      source.Play();
    }//a gun is ready to fire
  }
  
  public void TurnLeft(float speed)
  {
    
    // Torque is an angular acceleration about the up axis scaled by speed; keyboard turning passes
    // 0.1, and touch passes the drag amount.
    GetComponent<Rigidbody>().AddTorque(Vector3.up * -thrustTurnPower * speed, ForceMode.Acceleration);
  }
  
  public void TurnRight(float speed)
  {
    
    GetComponent<Rigidbody>().AddTorque(Vector3.up * thrustTurnPower * speed, ForceMode.Acceleration);
  }
  
  public void SpeedUp()  
  {
    if(!GetComponent<AudioSource>().isPlaying)
      GetComponent<AudioSource>().Play();
    // A new booster object is spawned on every call, so holding thrust spawns one per frame.
    StartBoosters();
    
    GetComponent<Rigidbody>().AddForce(transform.forward * thrustPower, ForceMode.Acceleration);
  }
  
  public void SpeedDown()  
  {
    
    StartBoosters();
    
    GetComponent<Rigidbody>().AddForce(transform.forward * -thrustPower, ForceMode.Acceleration);
  }
  
  public void ZeroVelocity()
  {
    if(!isGameOver)
      GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
  }
  
  public void audioPause()
  {
    GetComponent<AudioSource>().Pause();
  }
  
  void OnTriggerEnter(Collider other)
  {
    if(!isOnCration && !isGameOver)
    {
      // Contact with an asteroid or mini enemy destroys the other object, costs a life and
      // restarts the grace period.
      if(other.tag == "asteroid" || other.tag == "miniEnemy")
      {
        Destroy(other.gameObject);
        KillThisObject();
        isOnCration = true;
      }
      
      if(other.tag == "gold")
        guiControl.AddGold();
      
      if(other.tag == "enemy_beam")
      {
        guiControl.displayShot = true;
        Destroy(other.gameObject);
        // Starting from 3, three enemy beam hits are needed before KillThisObject runs.
        countToDie--;
        if(countToDie <= 0f)
        {
          KillThisObject();
          countToDie = 3.0f;
        }
          
      }
    }
  }
  
  void KillThisObject()
  {
    Instantiate(shipExplosion, transform.position, transform.rotation);
    guiControl.lifeLeft--;

    // The ship itself is not destroyed: it loses a life, leaves an explosion and its rigidbody is
    // put to sleep.
    GetComponent<Rigidbody>().Sleep();
    
  }
  
}
