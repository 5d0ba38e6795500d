/*
 * Spawns a big enemy at a random spot inside the world edges, first after 16 seconds and then
 * every 15 seconds.
 */
using UnityEngine;

public class bigEnemyCreator : MonoBehaviour {
    public GameObject    bigEnemy;
    public GameObject   worldEdgeUp;
    public GameObject   worldEdgeDwn;
    public GameObject   worldEdgeLeft;
    public GameObject   worldEdgeRight;

    private int zUp;
    private int zDwn;
    private int xRight;
    private int xLeft;

	private float timeToCrate = 16f;

    void Start()
    {
		// The bounds sit 10 units in from each edge object, so spawns land inside the field.
		zUp = (int)worldEdgeUp.transform.position.z - 10;
		zDwn = (int)worldEdgeDwn.transform.position.z + 10;
		xRight = (int)worldEdgeRight.transform.position.x - 10;
		xLeft = (int)worldEdgeLeft.transform.position.x + 10;
    }

	void Update () {
		timeToCrate -= Time.deltaTime;
		if (timeToCrate <= 0) {
			CrateEnemy();
			// Resetting to 15 makes only the first wait longer.
			timeToCrate = 15f;
		}
	}

    void CrateEnemy()
    {
		
		// Integer Random.Range excludes its maximum, so x falls in [xLeft, xRight) and z in [zDwn,
		// zUp).
		Vector3 wantedPos = new Vector3 (Random.Range (xLeft, xRight), 0, Random.Range (zDwn, zUp));
		Quaternion rotation = Quaternion.identity;

		Instantiate(bigEnemy, wantedPos, rotation);
    }
}
