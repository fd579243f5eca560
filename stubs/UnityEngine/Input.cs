// Stand-in for the Unity engine's Input: the phone's tilt, touches, mouse buttons and keys, as
// values that the start or a test sets; touches, buttons and keys last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 acceleration;
		public static readonly List<Touch> touches = new List<Touch> ();
		public static readonly List<int> mouseButtonsDown = new List<int> ();
		public static readonly List<KeyCode> keysDown = new List<KeyCode> ();

		public static int touchCount {
			get { return touches.Count; }
		}

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		public static bool GetMouseButtonDown (int button)
		{
			return mouseButtonsDown.Contains (button);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		// In pixels from the screen's lower left corner.
		public Vector2 position;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape
	}
}
