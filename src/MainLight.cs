/*
 * Controls the player light. After Lighting's opening animation calls StartMovement, a
 * self-restarting coroutine moves it up by speedCount and eases its x toward a target set from
 * device tilt. Trigger contacts change availableLight, which sets the sprite's alpha and, through
 * Lighting, the spot angle. Points raise it, tree hits lower it and end the round at 0.3 or below,
 * and bonuses refill it or make trees harmless for a time. Lighting calls LightFillingEndAction
 * after each refill, and the game-complete flag turns that call into the results screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0618

public class MainLight : MonoBehaviour {
    /// <summary>
    /// Added to the position on every movement step; IncreaseSpeed raises its y.
    /// </summary>
    public Vector3 speedCount;
    public Vector3 initialSpeedCount;
    public Lighting lightRef;
    public Transform particleObject;

    private Vector3 initialPosition;
    private Vector3 tempPosition;
    private Vector3 translateTarget;

    private bool isGameStarted = false;
    private bool isGameComplete = false;
    /// <summary>
    /// While true, trees are ignored on contact.
    /// </summary>
    private bool allowTreeCollision = false;
    public bool isBonusEffect1 = false;
    /// <summary>
    /// Light level, normally between 0.3 and 1. It starts at 0.7 and is used both as the sprite
    /// alpha and as the fraction passed to Lighting.
    /// </summary>
    private float availableLight = 0;
    private SpriteRenderer spriteRendererRef;
    private Color colorToSet;

    // Use this for initialization
    void Start () {

        // Kept so that ResetMainLight can undo the speed-ups of a finished round.
        initialSpeedCount = speedCount;
        availableLight = 0.7f;
        initialPosition = transform.position;
        spriteRendererRef = gameObject.GetComponent<SpriteRenderer>();
        colorToSet = new Color(255, 255, 255, availableLight);
        SetParticleObject(false);

    }

	void FixedUpdate () {
    }

   void OnTriggerEnter2D(Collider2D colliderInfo) {
        // After the game is complete, no contact has any effect.
        if (isGameComplete) {
            return;
        }
        if (colliderInfo.CompareTag("Bonus_1") || colliderInfo.CompareTag("Bonus_2")) {
            SoundManager.instance.PlayBonusSound();
            allowTreeCollision = true;
            // The bonus sticks to the light until EndBonusEffect returns it. It keeps its own z.
            colliderInfo.transform.parent = transform;
            colliderInfo.transform.position = new Vector3(transform.position.x, transform.position.y, colliderInfo.transform.position.z);
            StartCoroutine(EndBonusEffect());
            if (colliderInfo.CompareTag("Bonus_1")) {
                availableLight = 1f;
                colorToSet.a = availableLight;
                spriteRendererRef.color = colorToSet;
                // -1 asks Lighting for the full angle; when that refill ends,
                // LightFillingEndAction keeps tree immunity because isBonusEffect1 is set.
                lightRef.IncreaseLightValueBy(-1);
                isBonusEffect1 = true;
            } else {
                SetParticleObject(true);
            }
        } else if (colliderInfo.CompareTag("Bonus_3")) {
            // Bonus 3 refills the light at once. Its tree immunity lasts only until the refill
            // animation ends, when LightFillingEndAction clears it unless bonus 1 or 2 is active.
            SoundManager.instance.PlayBonusSound();
            allowTreeCollision = true;
            availableLight = 1f;
            colorToSet.a = availableLight;
            spriteRendererRef.color = colorToSet;
            lightRef.IncreaseLightValueBy(-1);
            // The object is returned immediately instead of after the 5-second effect.
            GameManager.instance.BonusEffectEnded(3);
        } else if (colliderInfo.CompareTag("Point")) {
            SoundManager.instance.PlayIncrementSound();
            colliderInfo.gameObject.SetActive(false);
            // At full light the point is still consumed but gives nothing.
            if (availableLight >= 1f) {
                return;
            }
            availableLight += 0.1f;
            colorToSet.a = availableLight;
            spriteRendererRef.color = colorToSet;
            // The new level is passed as a fraction, so going from 0.7 to 0.8 aims the spot at
            // about 143.2 degrees.
            lightRef.IncreaseLightValueBy(availableLight);
            TreeManager.instance.IncreaseTreeLight();
        } else if (!allowTreeCollision && colliderInfo.CompareTag("Tree")) {
            SoundManager.instance.PlayTreeHitSound();
            Handheld.Vibrate();
            // From the starting 0.7, the first hit drops the level to 0.5 and the second to 0.3,
            // which ends the round unless points were collected in between.
            availableLight -= 0.2f;
            colorToSet.a = availableLight;
            spriteRendererRef.color = colorToSet;
            lightRef.DecreaseLightValueBy(availableLight);
            TreeManager.instance.DecreaseTreeLight();
            if (availableLight <= 0.3f) {
                Debug.Log("Game over " + availableLight);
                availableLight = 0;
                colorToSet.a = availableLight;
                spriteRendererRef.color = colorToSet;
                lightRef.DecreaseLightValueBy(-1);
                isGameStarted = false;
                // Stops the movement chain and any pending EndBonusEffect; GameManager.GameOver
                // then returns the bonus objects.
                StopAllCoroutines();
                DataManagerScript.SetCurrentScore(GameManager.instance.GetTime());
                DataManagerScript.CheckAndSetHighScore(GameManager.instance.GetTime());
                GameManager.instance.GameOver(true);
            }
        }
    }

    /// <summary>
    /// Restores the start state but does not move the light; movement resumes when Lighting's
    /// opening animation calls StartMovement.
    /// </summary>
    public void ResetMainLight() {
        isGameComplete = false;
        transform.position = initialPosition;
        availableLight = 0.7f;
        allowTreeCollision = false;
        isBonusEffect1 = false;
        colorToSet.a = availableLight;
        spriteRendererRef.color = colorToSet;
        speedCount = initialSpeedCount;
        SetParticleObject(false);
    }

    /// <summary>
    /// Called by Lighting when its opening animation ends; it starts movement and the round timer
    /// together.
    /// </summary>
    public void StartMovement() {
        StartCoroutine(MoveObject());
        isGameStarted = true;
        GameManager.instance.StartTimer();
    }

    public void LightFillingEndAction() {
        // On the completion path this call comes from Lighting.LightenTheScreen, so it opens the
        // results screen instead of changing tree immunity.
        if (isGameComplete) {
            GameManager.instance.ShowGameCompleteScreen();
            return;
        }
        // Bonus 2 shows the particles while it lasts.
        if (isBonusEffect1 || (particleObject && particleObject.gameObject.activeSelf)) {
            return;
        }
        // Trees become harmful again once a refill ends, except while bonus 1 or 2 still holds
        // them off.
        allowTreeCollision = false;
    }

    /// <summary>
    /// GameManager calls this every 10 seconds, so over a 200-second round the upward step grows by
    /// 0.2 in total.
    /// </summary>
    public void IncreaseSpeed() {
        speedCount.y += 0.01f;
    }

    /// <summary>
    /// Blocks further contacts and runs Lighting's completion animation, which ends by calling
    /// LightFillingEndAction.
    /// </summary>
    public void PerformGameCompleteAction() {
        isGameComplete = true;
        availableLight = 1f;
        colorToSet.a = availableLight;
        spriteRendererRef.color = colorToSet;
        lightRef.GameCompleteEndAction();
    }

    /// <summary>
    /// Each step waits at least 0.01 seconds, moves, steers, then starts a fresh copy of itself, so
    /// a single chain runs until StopAllCoroutines.
    /// </summary>
    IEnumerator MoveObject() {
        yield return new WaitForSeconds(0.01f);
        tempPosition = transform.position;
        tempPosition += speedCount;
        transform.position = tempPosition;
        MovePlayerOnAcc();
        MoveAtTarget();
        StartCoroutine(MoveObject());
    }

    /// <summary>
    /// After 5 seconds trees become harmful again, and the bonus object is returned. It is bonus 1
    /// if isBonusEffect1 is set and bonus 2 otherwise.
    /// </summary>
    IEnumerator EndBonusEffect() {
        yield return new WaitForSeconds(5f);
        allowTreeCollision = false;
        if (isBonusEffect1) {
            GameManager.instance.BonusEffectEnded(1);
            isBonusEffect1 = false;
        } else {
            SetParticleObject(false);
            GameManager.instance.BonusEffectEnded(2);
        }
    }

    private void SetParticleObject(bool state) {
        if (particleObject) {
            particleObject.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// When tilt is not allowed, the previous target is kept. Before any tilt the target is the
    /// zero vector, so x eases toward 0.
    /// </summary>
    private void MovePlayerOnAcc() {
        if (IsTiltAllowed()) {
            // Tilt times 3 is added to x and limited to [-2, 2]. For example, x = 0.5 with a tilt
            // of 0.4 gives 1.7.
            translateTarget = new Vector3(Mathf.Clamp(transform.position.x + Input.acceleration.x * 3, -2f, 2f), transform.position.y, transform.position.z);
        }
    }

    /// <summary>
    /// Ignores tilt below 0.05. Past either edge, only tilt back toward the middle counts. At
    /// exactly -2 or 2, no case matches and false is returned.
    /// </summary>
    private bool IsTiltAllowed() {
        if (Mathf.Abs(Input.acceleration.x) < 0.05f) {
            return false;
        }
        if (transform.position.x < -2f) {
            if (Input.acceleration.x > 0) {
                return true;
            }
        }
        if (transform.position.x > 2f) {
            if (Input.acceleration.x < 0) {
                return true;
            }
        }
        // Strictly inside the bounds, any tilt past the dead zone is accepted.
        if (transform.position.x > -2f && transform.position.x < 2f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only x moves, by 10% of the gap per step; y and z stay where MoveObject put them.
    /// </summary>
    private void MoveAtTarget() {
        translateTarget.y = transform.position.y;
        translateTarget.z = transform.position.z;
        transform.position = Vector3.Lerp(transform.position, translateTarget, 0.1f);
    }
}
#pragma warning restore 0618
