/*
 * Lays a straight line of gold starting at the ship's front marker and running ahead of the ship,
 * dropping any piece that falls outside the world edges. Start must run first, because it finds
 * the ship by its "ship" + selectedShip tag and takes the child tagged beamPosition, and
 * crateGolds needs both.
 */
using UnityEngine;

public class goldCrator : MonoBehaviour {
	
	public int numberOfGolds;
	public GameObject gold;
	public GameObject worldEdgeUp;
	public GameObject worldEdgeDwn;
	public GameObject worldEdgeLeft;
	public GameObject worldEdgeRight;
	
	private GameObject ship;
	private Transform frontOfShip;
	private GameObject[] asteroids;
	private GameObject[] parents;

	private int zUp;
	private int zDwn;
	private int xRight;
	private int xLeft;
	
	void Start()
	{
		ship = GameObject.FindGameObjectWithTag("ship" + PlayerPrefs.GetInt("selectedShip"));
		foreach (Transform child in ship.transform) {
			if (child.tag == "beamPosition") {
				frontOfShip = child;
			}
		}
		
		zUp = (int)worldEdgeUp.transform.position.z - 10;
		zDwn = (int)worldEdgeDwn.transform.position.z + 10;
		xRight = (int)worldEdgeRight.transform.position.x - 10;
		xLeft = (int)worldEdgeLeft.transform.position.x + 10;
	}
	
	public void crateGolds()
	{
		// shipDir points from the front marker back to the ship's centre, so negating it steps
		// forward. With the marker 2 units ahead, gold goes at the marker, then 2 and 4 units
		// further ahead.
		Vector3 shipDir = new Vector3(ship.transform.position.x - frontOfShip.position.x, 0, ship.transform.position.z - frontOfShip.position.z);
		Vector3 midPos = frontOfShip.position;

		for(int i = 0 ; i < numberOfGolds ; i++)
		{
			Quaternion rotation = Quaternion.Euler(90, 0, 0);
			Vector3 wantedPos = midPos + (shipDir * (-i));
			// Pieces are kept only strictly inside the bounds, which sit 10 units in from each
			// edge.
			if( wantedPos.x < xRight && wantedPos.x > xLeft && wantedPos.z < zUp && wantedPos.z > zDwn)
				Instantiate(gold, wantedPos, rotation);
		}
	}
}
