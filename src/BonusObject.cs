/*
 * Makes a bonus object drift downward in its parent's space each time it is enabled.
 * SetNewTargetPosition picks a local y up to 0.2 below the current one and starts MoveAtTarget.
 * MoveAtTarget eases toward that y and, once close, starts a fresh chain with a new lower target,
 * so the object keeps sinking while it stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusObject : MonoBehaviour {
    
    private Vector3 targetPosition;
    private float movementMaxValue = 1.5f;
    private bool isMovementAllowed = true;
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Each enable starts a new drift chain from wherever the object was placed.
    /// </summary>
    void OnEnable() {
        isMovementAllowed = true;
        SetNewTargetPosition();
    }

    private void SetNewTargetPosition() {
        // Random.Range with float bounds picks a value between them. For example, at y = 1.0 the
        // target falls between 0.8 and 1.0, so the target is never above the current height.
        targetPosition.y = Random.Range(transform.localPosition.y - 0.2f, transform.localPosition.y);
        StartCoroutine(MoveAtTarget());
    }

    IEnumerator MoveAtTarget() {
        while (true) {
            // x and z are copied from the current position on each pass, so only y changes.
            targetPosition.x = transform.localPosition.x;
            targetPosition.z = transform.localPosition.z;
            // Each pass covers 10% of the gap. The loop yields only once it is within 0.1, so the
            // approach runs inside one resume. With y = 1.0 and a target of 0.85, four passes
            // bring it to about 0.948.
            transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, 0.1f);
            if (Mathf.Abs(transform.localPosition.y - targetPosition.y) < 0.1f) {
                yield return new WaitForSeconds(0f);
                SetNewTargetPosition();
                break;
            }
        }
    }
}
