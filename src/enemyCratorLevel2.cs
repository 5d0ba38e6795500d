/*
 * Spawns asteroids at random spots inside the world edges when the level starts, each given a
 * random push and a spin about the vertical axis. CrateMiniEnemy, called with a position, rings
 * that point with four mini enemies, using miniEnemy2 on level4 and miniEnemy otherwise, each
 * pushed along its own right axis.
 */
using UnityEngine;

public class enemyCratorLevel2 : MonoBehaviour {

	public int numberOfAsteroids;

	public GameObject asteroid;
	public GameObject miniEnemy;
	public GameObject miniEnemy2;
	public GameObject worldEdgeUp;
	public GameObject worldEdgeDwn;
	public GameObject worldEdgeLeft;
	public GameObject worldEdgeRight;
	
	private int zUp;
	private int zDwn;
	private int xRight;
	private int xLeft;
	
	void Start()
	{
		zUp = (int)worldEdgeUp.transform.position.z - 10;
		zDwn = (int)worldEdgeDwn.transform.position.z + 10;
		xRight = (int)worldEdgeRight.transform.position.x - 10;
		xLeft = (int)worldEdgeLeft.transform.position.x + 10;
		
		CrateEnemy();	
	}
	
	void CrateEnemy()
	{
		for(int i = 0 ; i< numberOfAsteroids ; i++)
		{
			// Positions stay at least 14 units inside each edge: 10 from the bounds plus a 4-unit
			// margin.
			Vector3 wantedPos = new Vector3(Random.Range(xLeft+4, xRight-4), 0, Random.Range(zDwn+4, zUp-4));
			Quaternion rotation = Quaternion.identity;
			
			GameObject crateObject = Instantiate(asteroid, wantedPos, rotation) as GameObject;
			// Random.insideUnitSphere gives a random direction with length up to 1, so the push is
			// at most 1000.
			crateObject.GetComponent<Rigidbody>().AddForce(Random.insideUnitSphere * 1000, ForceMode.Acceleration);
			crateObject.GetComponent<Rigidbody>().AddTorque(Vector3.up * Random.Range(100, 200), ForceMode.Acceleration);
		}
	}
	
	public void CrateMiniEnemy(Vector3 astPos)
	{
		int numberOfMinis = 4;

		double radius = 0.8f;
		// Four minis sit 90 degrees apart on a 0.8-unit circle: i from 1 to 4 gives 90, 180, 270
		// and 360 degrees.
		double theta = (2 * System.Math.PI) / numberOfMinis;

		for(int i = 1 ; i <= numberOfMinis ; i++){
			double angle = theta * i;
			float xCoord = (float)(astPos.x + radius * System.Math.Cos(angle));
			float zCoord = (float)(astPos.z + radius * System.Math.Sin(angle));
			Vector3 gPos = new Vector3(xCoord, 0, zCoord);

			// The random yaw sets which way each mini's right axis points, and that axis is the
			// push direction below.
			Quaternion gRotation = Quaternion.Euler(0, Random.Range(0,360), 0);
			GameObject g;
			if(Application.loadedLevelName == "level4"){
				g = Instantiate(miniEnemy2, gPos, gRotation) as GameObject;
			}else{
				g = Instantiate(miniEnemy, gPos, gRotation) as GameObject;
			}
			
			g.GetComponent<Rigidbody>().AddForce(g.transform.right * 400, ForceMode.Acceleration);
		}
	}
}
