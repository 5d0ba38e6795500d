/*
 * UI button handler for held presses. OnPointerDown and OnPointerUp set a hold flag. Every Update
 * while it is held and the game is not over, it calls Fire or SpeedUp on the selected Ship,
 * depending on the fireButton and speedButton flags set on the component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireController : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	
	public bool fireButton;
	public bool speedButton;
	private Ship shipScript;
	/// <summary>
	/// True between pointer down and up, so the action repeats on every frame of a hold.
	/// </summary>
	private bool fire;
	
	void Start () {
		shipScript = GameObject.FindGameObjectWithTag("ship" + PlayerPrefs.GetInt("selectedShip")).GetComponent<Ship >();
	}
	
	// Update is called once per frame
	void Update () {
		if(fire && fireButton && !shipScript.isGameOver){
			shipScript.Fire();
		}
		if(fire && speedButton && !shipScript.isGameOver){
			shipScript.SpeedUp();
		}
		
	}
	
	public void OnPointerDown(PointerEventData eventData){
		fire = true;


	}
	public void OnPointerUp(PointerEventData eventData){
		fire = false;
	}
}
