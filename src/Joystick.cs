/*
 * Drives the selected ship from one on-screen touch control, whose type decides whether it steers,
 * thrusts or fires. The control records the touch that began on it and forwards that touch to the
 * ship while it moves or stays. When that touch ends, the stick snaps back to its starting
 * position. The Ship is found by tag from the saved selectedShip index.
 */
using UnityEngine;

public class Joystick : TouchLogic {

  public enum JoystickType { joystick, speedup, fire, background };

  public JoystickType joystickType;

  private Vector3 oJoyPos,
      joyDelta;

  private Transform joyTrans;

                   
  // Max value for the joystick movement
  public float maxJoyDelta = 0.05f;

  private float movingY = 0.0f, movingX = 0.0f;

  // Speed that the player will move
  public float playerSpeed = 2.0f;

  // Rotate players by thrusters touch
  private float rotateSpeed = 10.00f;

  // use for virutal shipt
  private Ship shipScript;

  void Start()
  {
    shipScript = GameObject.FindGameObjectWithTag("ship" + PlayerPrefs.GetInt("selectedShip")).GetComponent<Ship>();
    
    joyTrans = transform;
    oJoyPos = joyTrans.position;
  }

  void OnTouchBegan()
  {
    touch2Watch = currTouch;
  }

  void OnTouchMovedAnywhere()
  {
    if (currTouch == touch2Watch)
    {
      // Only the joystick type moves its knob; the speedup and fire controls stay in place and
      // just act.
      if (joystickType == JoystickType.joystick)
        joyTrans.position = MoveJoyStick();


      ApplyDeltaJoy();
    }
  }

  void OnTouchStayedAnywhere()
  {
    if (currTouch == touch2Watch)
    {
      ApplyDeltaJoy();
    }
  }

  void OnTouchEndedAnywhere()
  {
    // Also resets when no touches remain on screen at all.
    if ((currTouch == touch2Watch) || (Input.touches.Length <= 0))
    {
      joyTrans.position = oJoyPos;
      touch2Watch = 64;
    }
  }

  void ApplyDeltaJoy()
  {
    switch(joystickType)
    {
    // Steering uses the finger's horizontal movement this frame: a 5-pixel drag with rotateSpeed
    // 10 at 0.02 seconds per frame gives TurnRight(1.0), and a leftward drag gives a negative
    // value.
    case JoystickType.joystick:       movingX = Input.GetTouch(touch2Watch).deltaPosition.x * rotateSpeed * Time.deltaTime;
                                      shipScript.TurnRight(movingX);
                                      
                                      break;
    case JoystickType.speedup: shipScript.SpeedUp();
                                      break;
     case JoystickType.fire: shipScript.Fire();
                                      break;
      
    }
  }

  Vector3 MoveJoyStick()
  {
    float x = Input.GetTouch(touch2Watch).position.x / Screen.width;
    float z = Input.GetTouch(touch2Watch).position.y / Screen.height;
    // The touch position becomes fractions of the screen size and is held within maxJoyDelta of
    // the start; with a start x of 0.1 and a touch x of 0.3, x becomes 0.15.
    Vector3 newJPos = new Vector3(Mathf.Clamp(x, oJoyPos.x - maxJoyDelta, oJoyPos.x + maxJoyDelta),
                          Mathf.Clamp(z, oJoyPos.y - maxJoyDelta, oJoyPos.y + maxJoyDelta),
                          0.0f);

    // Get joystick delta
    joyDelta = new Vector3(newJPos.x - oJoyPos.x, 0, (newJPos.y - oJoyPos.y)).normalized;


    return newJPos;
  }
}
