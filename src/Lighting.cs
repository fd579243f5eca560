/*
 * Drives the spotlight around the main light by animating Light.spotAngle, following the light's x
 * and y each frame. It has one animation coroutine at a time. ActivateLight opens to half angle
 * and then tells MainLight to start moving. IncreaseLightValueBy grows the angle and then calls
 * MainLight.LightFillingEndAction. DecreaseLightValueBy shrinks it with no callback.
 * GameCompleteEndAction enlarges the background and widens the light before the completion
 * callback. Each entry point stops the running animation first, so an interrupted animation never
 * makes its callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0618

public class Lighting : MonoBehaviour {

#pragma warning disable 0649
    public Transform mainLightTransform;
    public Transform bgRef;
#pragma warning restore 0649
    /// <summary>
    /// True while an increase or decrease animation runs.
    /// </summary>
    public bool isLightAnimationActive = false;
    public int maxLightAngle = 179;
    private Vector3 targetPosition;
    private Vector3 targetScale;
    private Light lightRef;
    private float lightTargetValue = 0;
    private bool isFillingLight = false;

    // Use this for initialization
    void Start () {
        targetScale = new Vector3(1, 1, 1);
        ActivateLight();
    }

    // Update is called once per frame
    void Update () {
        // Copies the light's position but keeps this object's own z.
        targetPosition = mainLightTransform.position;
        targetPosition.z = transform.position.z;
        transform.position = targetPosition;

    }

    /// <summary>
    /// Called in Start and again by GameManager.RestartGame; each call restarts the opening
    /// animation from an angle of 0.
    /// </summary>
    public void ActivateLight() {
        lightRef = gameObject.GetComponent<Light>();
        lightRef.spotAngle = 0;
        // Integer division: with maxLightAngle 179 the target is 89.
        lightTargetValue = maxLightAngle / 2;
        // With isFillingLight false, LightenTheObject ends by calling MainLight.StartMovement,
        // which starts the round.
        isFillingLight = false;
        isLightAnimationActive = false;
        StopAllCoroutines();
        StartCoroutine(LightenTheObject());
    }

    /// <summary>
    /// The argument is a fraction of maxLightAngle, and -1 means 0. For example, 0.5 gives 89.5
    /// degrees.
    /// </summary>
    public void DecreaseLightValueBy(float lightValuePercentToSet) {
        isFillingLight = false;
        isLightAnimationActive = true;
        StopAllCoroutines();

        // -1 is the sentinel MainLight uses on game over to close the light completely.
        if (lightValuePercentToSet == -1) { 
            lightTargetValue = 0;
        } else {
            lightTargetValue = lightValuePercentToSet * maxLightAngle;
        }

        StartCoroutine(DecreaseObjectLight());
    }

    /// <summary>
    /// -1 means the full maxLightAngle. Other values are fractions, so 0.8 gives about 143.2
    /// degrees.
    /// </summary>
    public void IncreaseLightValueBy(float lightValuePercentToSet) {
        isFillingLight = true;
        isLightAnimationActive = true;
        if (lightValuePercentToSet == -1) {
            lightTargetValue = maxLightAngle;
        } else {
            lightTargetValue = lightValuePercentToSet * maxLightAngle;
        }
        
        StopAllCoroutines();
        StartCoroutine(LightenTheObject());
    }

    /// <summary>
    /// Completion path: the target is the full angle, and LightenTheScreen runs instead of the
    /// normal grow.
    /// </summary>
    public void GameCompleteEndAction() {
        lightTargetValue = maxLightAngle;
        StopAllCoroutines();
        StartCoroutine(LightenTheScreen());
    }

    /// <summary>
    /// Grows 5 degrees per frame, then snaps to the exact target. The isFillingLight flag decides
    /// which MainLight callback runs.
    /// </summary>
    IEnumerator LightenTheObject() {
        while(true) {
            yield return new WaitForSeconds(0f);
            lightRef.spotAngle += 5f;
            // The maxLightAngle check stops the growth even when the target is above the maximum.
            if (lightRef.spotAngle >= lightTargetValue || lightRef.spotAngle >= maxLightAngle) {
                if (isFillingLight) {
                    mainLightTransform.gameObject.GetComponent<MainLight>().LightFillingEndAction();
                } else {
                    mainLightTransform.gameObject.GetComponent<MainLight>().StartMovement();
                }
                isFillingLight = false;
                lightRef.spotAngle = lightTargetValue;
                isLightAnimationActive = false;
                break;
            }
        }
    }

    /// <summary>
    /// Runs 39 frames, since counter starts at 1 and is checked after each increment. Each frame
    /// adds 1 to the background's x and y scale and 1 degree to the spot angle. It then calls
    /// MainLight.LightFillingEndAction, which shows the completion screen once the game is marked
    /// complete, and collapses the background to zero scale.
    /// </summary>
    IEnumerator LightenTheScreen() {
        int counter = 1;
        while (true) {
            yield return new WaitForSeconds(0f);
            counter++;
            // targetScale starts at (1, 1, 1) from Start, so after 39 frames the scale reaches 40
            // before it is reset.
            targetScale.x = targetScale.y = targetScale.y + 1f;
            bgRef.localScale = targetScale;
            lightRef.spotAngle += 1f;
            if (counter >= 40) {
                mainLightTransform.gameObject.GetComponent<MainLight>().LightFillingEndAction();
                targetScale = Vector3.zero;
                bgRef.localScale = targetScale;
                isLightAnimationActive = false;
                break;
            }
        }
    }

    /// <summary>
    /// Shrinks 2 degrees per frame and snaps to the target once it reaches or passes it.
    /// </summary>
    IEnumerator DecreaseObjectLight() {
        while (true) {
            yield return new WaitForSeconds(0f);
            lightRef.spotAngle -= 2f;
            if (lightRef.spotAngle <= lightTargetValue) {
                isLightAnimationActive = false;
                lightRef.spotAngle = lightTargetValue;
                break;
            }
        }
    }
}
#pragma warning restore 0618
