/*
 * Fills the field with numberOfAsteroids asteroids at random spots inside the world edges, each
 * spun about the vertical axis and scaled by a random size. The first child gets the inverse
 * factor, so its world size stays unchanged.
 */
using UnityEngine;

public class enemyCrator : MonoBehaviour {
	public int enemyMinSize;
	public int enemyMaxSize;
	public int numberOfAsteroids;
	public GameObject asteroid;
	public GameObject   worldEdgeUp;
	public GameObject   worldEdgeDwn;
	public GameObject   worldEdgeLeft;
	public GameObject   worldEdgeRight;
		
	private GameObject[] asteroids;

	void Start()
	{
		asteroids = new GameObject[numberOfAsteroids];

		int zUp = (int)worldEdgeUp.transform.position.z -10;
		int zDwn = (int)worldEdgeDwn.transform.position.z +10;
		int xRight = (int)worldEdgeRight.transform.position.x -10;
		int xLeft = (int)worldEdgeLeft.transform.position.x +10;

		for(int i = 0; i< numberOfAsteroids; i++)
		{
			// Positions stay at least 14 units inside each edge: 10 from the bounds plus a 4-unit
			// margin.
			Vector3 wantedPos = new Vector3(Random.Range(xLeft+4, xRight-4), 0, Random.Range(zDwn+4, zUp-4));
			Quaternion rotation = Quaternion.identity;
			
			asteroids[i] = Instantiate(asteroid, wantedPos, rotation) as GameObject;
			asteroids[i].GetComponent<Rigidbody>().AddTorque(Vector3.up * Random.Range(100, 200), ForceMode.Acceleration);
		}

		for (int i=0; i< numberOfAsteroids; i++){
			// Integer Random.Range excludes its maximum, so enemyMaxSize itself is never picked.
			int enemySize = Random.Range(enemyMinSize, enemyMaxSize);
			// For example, a size of 4 doubles the asteroid and halves its first child, so the
			// child's world size stays at 2 × 0.5 = 1.
			asteroids[i].transform.localScale = (asteroids[i].transform.localScale * enemySize)*0.5f;
			asteroids[i].transform.GetChild(0).transform.localScale = asteroids[i].transform.GetChild(0).transform.localScale/(enemySize*0.5f);
		}
	}
}
