/*
 * Base of the touch controls. Each frame, for each touch i, it sets currTouch = i and sends its own
 * object OnTouchBegan when the touch begins on this control, and OnTouchMovedAnywhere,
 * OnTouchStayedAnywhere or OnTouchEndedAnywhere by the touch's phase. The control's position and
 * localScale are its centre and size in screen fractions.
 */
using UnityEngine;

public class TouchLogic : MonoBehaviour
{
	public int currTouch = 0;
	// Index of the touch this control follows; 64 means none.
	public int touch2Watch = 64;

	void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			currTouch = i;
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && HitTest(touch.position))
				gameObject.SendMessage("OnTouchBegan");
			if (touch.phase == TouchPhase.Moved)
				gameObject.SendMessage("OnTouchMovedAnywhere");
			if (touch.phase == TouchPhase.Stationary)
				gameObject.SendMessage("OnTouchStayedAnywhere");
			if (touch.phase == TouchPhase.Ended)
				gameObject.SendMessage("OnTouchEndedAnywhere");
		}
	}

	bool HitTest(Vector2 point)
	{
		float x = point.x / Screen.width, y = point.y / Screen.height;
		return Mathf.Abs(x - transform.position.x) <= transform.localScale.x / 2
			&& Mathf.Abs(y - transform.position.y) <= transform.localScale.y / 2;
	}
}
