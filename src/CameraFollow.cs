/*
 * Keeps the camera trailing the main light: it holds the vertical offset it had at start, limits
 * horizontal following to x between -1 and 1, keeps its own z, and closes 10% of the gap each
 * frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform mainLightTransform;
    private Vector3 targetPosition;
    private float yDiff;

    // Use this for initialization
    void Start () {
        // Records the light's height above the camera once, so this offset is kept for the rest of
        // the game.
        yDiff = mainLightTransform.position.y - transform.position.y;
    }

    // Update is called once per frame
    void Update () {
        targetPosition = mainLightTransform.position;
        // Clamps x to [-1, 1]; a light at x = 1.6 makes the camera aim at x = 1.
        targetPosition.x = targetPosition.x < -1f ? -1f : targetPosition.x > 1f ? 1f : targetPosition.x;
        targetPosition.y -= yDiff;
        targetPosition.z = transform.position.z;
        transform.position = Vector3.Lerp(transform.position, targetPosition, 0.1f);
    }
}
