/*
 * Moves only the camera's y so that it stays at a fixed vertical distance from targetObject; x and
 * z are left as they are. The offset is taken once in Start, so if targetObject is assigned later
 * the offset stays 0.
 */
using UnityEngine;

public class CameraFollow_Script : MonoBehaviour {
#pragma warning disable 0649
    public Transform targetObject;
#pragma warning restore 0649

    private Vector3 targetPosition;
    private float yDiff;
    private Vector3 tempPosition = Vector3.zero;
	// Use this for initialization
	void Start () {
        targetPosition = transform.position;
        if (targetObject) {
            // Camera height minus target height, added back each frame in Update.
            yDiff = transform.position.y - targetObject.position.y;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // With no target, the camera stays put.
        if (!targetObject) {
            return;
        }
        targetPosition.y = targetObject.position.y;
        targetPosition.y += yDiff;
        tempPosition = transform.position;
        // A lerp factor of 1 returns the target value exactly, so the camera snaps to the offset
        // height every frame instead of easing.
        tempPosition.y = Mathf.Lerp(transform.position.y, targetPosition.y, 1f);
        transform.position = tempPosition;
	}
}
