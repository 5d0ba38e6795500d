// Stand-in for the Unity engine: keys, tilt and touches, set by the player's commands.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { LeftArrow, RightArrow, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>
		/// Here acceleration is a writable field; in Unity it is a read-only property fed by the
		/// device sensor.
		/// </summary>
		public static Vector3 acceleration;
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		internal static readonly List<Touch> touchList = new List<Touch>();
		private static readonly Dictionary<KeyCode, string> keyNames = new Dictionary<KeyCode, string>
		{
			{ KeyCode.LeftArrow, "left" }, { KeyCode.RightArrow, "right" }, { KeyCode.Escape, "escape" }
		};

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return held.Contains(keyNames[key]); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(keyNames[key]); }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		// Finger id goes down at, or moves to, the point for the next frame.
		internal static void SetTouch(int id, Vector2 point)
		{
			int i = touchList.FindIndex(t => t.fingerId == id);
			if (i < 0) { touchList.Add(new Touch { fingerId = id, position = point, phase = TouchPhase.Began }); return; }
			Touch t = touchList[i];
			t.deltaPosition = point - t.position;
			t.position = point;
			// Any later SetTouch marks the touch Moved, even at the same point, where Unity
			// reports Stationary when there is no movement.
			t.phase = TouchPhase.Moved;
			touchList[i] = t;
		}

		internal static void Lift(int id)
		{
			int i = touchList.FindIndex(t => t.fingerId == id);
			if (i < 0) return;
			Touch t = touchList[i];
			t.deltaPosition = Vector2.zero;
			t.phase = TouchPhase.Ended;
			touchList[i] = t;
		}

		// After a frame: ended touches go, the others stay still until moved.
		internal static void EndFrame()
		{
			down.Clear();
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++)
			{
				Touch t = touchList[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				touchList[i] = t;
			}
		}

		internal static void Reset()
		{
			acceleration = Vector3.zero;
			held.Clear();
			down.Clear();
			touchList.Clear();
		}
	}
}
