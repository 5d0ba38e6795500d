/*
 * Scatters a random number of gold pieces on a 0.8-unit ring around a given position, each with
 * random drag and a strong spin. The crateGolds overloads use either the default counts or the
 * caller's min and max.
 */
using UnityEngine;

public class goldCreatorV2 : MonoBehaviour {
	public GameObject gold;
	private Quaternion _lookRotation1;
	private Quaternion _lookRotation2;
	private Vector3 _direction1;
	private Vector3 _direction2;
	
	public int minNumberOfGolds = 10;
	public int maxNumberOfGolds = 20;
	public int minSpeed = 5;
	public int maxSpeed = 100;
	
	void Start () {
		
	}
	
	public void crateGolds(Vector3 astPos){
		GoldCreator(astPos, minNumberOfGolds, maxNumberOfGolds);
	}
	
	void GoldCreator(Vector3 astPos, int min, int max){
		// Integer Random.Range excludes its maximum, so the defaults give 10 to 19 pieces.
		int numberOfGolds = Random.Range(min, max);

		double radius = 0.8f;
		// Pieces are spread evenly by angle, so 12 pieces sit 30 degrees apart.
		double theta = (2 * System.Math.PI) / numberOfGolds;
		
		for(int i = 1 ; i <= numberOfGolds ; i++){
			double angle = theta * i;
			float xCoord = (float)(astPos.x + radius * System.Math.Cos(angle));
			float zCoord = (float)(astPos.z + radius * System.Math.Sin(angle));
			
			Vector3 gPos = new Vector3(xCoord, 0, zCoord);

			// The yaw steps 20 degrees per piece.
			Quaternion gRotation = Quaternion.Euler(90, (i*20), 0);
			GameObject g = Instantiate(gold, gPos, gRotation) as GameObject;
			
			// A drag of 10 to 29 makes the pieces slow down quickly.
			g.GetComponent<Rigidbody>().drag = Random.Range(10, 30);
			g.GetComponent<Rigidbody>().AddTorque(Vector3.up * 1000, ForceMode.Acceleration);
		}
	}

	public void crateGolds(Vector3 astPos, int min, int max){
		GoldCreator(astPos, min, max);
	}
	
}
