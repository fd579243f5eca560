/*
 * Static helpers that read only the first touch. The position methods fall back to the screen
 * origin when no finger is down, and GetTouchState reports whether a finger is currently held.
 */
using UnityEngine;

public class Utility : MonoBehaviour
{

	//get the touch position
	public static Vector3 GetTouchPosition (float depth)
	{
		Vector3 touchPosition = Vector3.zero;
		if (Input.touchCount > 0) {
			touchPosition = Input.GetTouch (0).position;
		}
		// depth becomes z, so ScreenToWorldPoint converts at that distance from the main camera.
		// With no touch, this gives the world point at the screen's bottom-left corner.
		touchPosition.z = depth;

		return Camera.main.ScreenToWorldPoint (touchPosition);
	}

	//get the touch position
	public static Vector3 GetPosition ()
	{
		Vector3 touchPosition = Vector3.zero;
		if (Input.touchCount > 0) {
			touchPosition = Input.GetTouch (0).position;
		}
		return touchPosition;
	}

	//press and stay in one place and hold finger
	public static bool GetTouchState ()
	{
		if (Input.touchCount > 0) {
			Touch touchInfo = Input.GetTouch (0);


			if (touchInfo.phase == TouchPhase.Began) {
				return true;
			} else if (touchInfo.phase == TouchPhase.Moved) {
				return true;
			} else if (touchInfo.phase == TouchPhase.Stationary) {
				return true;
			} else if (touchInfo.phase == TouchPhase.Canceled) {
				return false;
			} else if (touchInfo.phase == TouchPhase.Ended) {
				return false;
			}

		}
		return false;
	}

}
