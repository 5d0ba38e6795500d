/*
 * When a touch ends, lowers each managed handler's watched index above currTouch by one.
 */
using UnityEngine;

public class TouchManager : TouchLogic {

	public TouchLogic[] touches2manage;

	private void OnTouchEndedAnywhere() {
		foreach (TouchLogic tl in touches2manage) {
			if (tl.touch2Watch > currTouch)	tl.touch2Watch--;
		}
	}
}
