/*
 * Camera script of the ship shop: each frame it moves toward a view behind and above the ship
 * tagged targetShipName and looks at it.
 */
using UnityEngine;

public class FallowShip : MonoBehaviour
{
	public string targetShipName;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 3.0f;

	void Update()
	{
		GameObject target = GameObject.FindGameObjectWithTag(targetShipName);
		if (target == null)
			return;
		Vector3 wanted = target.transform.position + new Vector3(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(target.transform);
	}
}
