/*
 * Runs one round of play. StartTimer, called through MainLight.StartMovement, counts seconds,
 * speeds the light up every 10 seconds and places a bonus object ahead of the player every 10
 * seconds when none is out. GameOver stops both loops and returns every bonus object. Losing then
 * shows the results directly. Reaching 200 seconds instead hands off to MainLight, whose
 * completion animation calls back into ShowGameCompleteScreen. RestartGame resets trees,
 * decorations and the light and relights the scene, which starts the next round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0618

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Set in Start; other scripts reach this object through it, so they need it to have started
    /// first.
    /// </summary>
    public static GameManager instance;
#pragma warning disable 0649
    public ForestGlowManager forestGlowManagerRef;
    public GameObject bgRef;
    public TextMesh timer;
    public MainLight mainLightRef;
    public Lighting lightRef;
    public OtherObjectManager otherObjectManagerRef;
    public Transform bonusObjectParent;
    public List<Transform> bonusObjects;
#pragma warning restore 0649
    /// <summary>
    /// Parking spot for bonus objects that are not in play.
    /// </summary>
    private Vector3 bonusObjectInitialPosition = new Vector3(100, 0 , -1);
    private Vector3 bonusObjectNewPosition;
    private int timeValue = 0;
    /// <summary>
    /// True while a bonus object is placed or its effect runs; CheckForBonus places none while it
    /// is set.
    /// </summary>
    private bool hasBonus = false;
    private Transform bonusTransformToActivate;

    // Use this for initialization
    void Start () {
        instance = this;
        SoundManager.instance.PlayGamePlaySound();
    }

    /// <summary>
    /// Starts both loops from zero; the timer label shows the seconds followed by " lt".
    /// </summary>
    public void StartTimer() {
        timeValue = 0;
        timer.text = timeValue + " lt";
        StartCoroutine(Timer());
        StartCoroutine(CheckForBonus());
    }

    public int GetTime() {
        return timeValue;
    }

    /// <summary>
    /// isGameOver true means the light ran out; false means the 200-second goal was reached.
    /// </summary>
    public void GameOver(bool isGameOver) {
        timer.text = string.Empty;
        timeValue = 0;
        hasBonus = false;
        // Stops the Timer and CheckForBonus loops on this component only, so no bonus appears and
        // no speed-up happens after the round ends.
        StopAllCoroutines();
        // BonusEffectEnded takes a 1-based number, so index i is passed as i + 1 to return every
        // list entry.
        for (int i = 0; i < bonusObjects.Count; i++) {
            BonusEffectEnded(i + 1);
        }
        if (isGameOver) {
            // Passes false to ShowGameResults for a loss; the completion path later passes true
            // through ShowGameCompleteScreen.
            forestGlowManagerRef.ShowGameResults(!isGameOver);
        } else {
            bgRef.SetActive(false);
            mainLightRef.PerformGameCompleteAction();
        }
    }

    /// <summary>
    /// Takes a 1-based number. MainLight ends the Bonus_1, Bonus_2 and Bonus_3 effects with 1, 2
    /// and 3, so the list is expected in that order, and a number past the list size throws.
    /// </summary>
    public void BonusEffectEnded(int bonusEffectNum) {
        hasBonus = false;
        bonusEffectNum--;
        bonusObjects[bonusEffectNum].gameObject.SetActive(false);
        // Takes the object back from MainLight, which reparents a picked-up bonus under itself,
        // then parks it.
        bonusObjects[bonusEffectNum].parent = bonusObjectParent;
        bonusObjects[bonusEffectNum].position = bonusObjectInitialPosition;
    }

    /// <summary>
    /// The light is reset before ActivateLight so that the callback ending Lighting's opening
    /// animation, which is MainLight.StartMovement, starts the round from the initial position.
    /// </summary>
    public void RestartGame() {
        bgRef.SetActive(true);
        TreeManager.instance.ReArrangeTrees();
        otherObjectManagerRef.ResetAllObjects();
        mainLightRef.ResetMainLight();
        lightRef.ActivateLight();
    }

    public void ShowGameCompleteScreen() {
        forestGlowManagerRef.ShowGameResults(true);
    }

    /// <summary>
    /// Ticks about once per second.
    /// </summary>
    IEnumerator Timer() {
        while (true) {
            yield return new WaitForSeconds(1f);
            timeValue++;
            timer.text = timeValue + " lt";
            // Speeds the light up at 10, 20, ... seconds, which is 20 times by the 200-second
            // finish.
            if (timeValue % 10 == 0) {
                mainLightRef.IncreaseSpeed();
            }
            // Reaching 200 counts as completing the game: the score is stored as the elapsed time
            // before the win path runs.
            if (timeValue >= 200) {
                DataManagerScript.SetCurrentScore(GetTime());
                DataManagerScript.CheckAndSetHighScore(GetTime());
                Debug.Log("timeValue = " + timeValue);
                GameOver(false);
                break;
            }
        }
    }

    /// <summary>
    /// Each pass waits 10 seconds, places a bonus only if none is out, then starts a new copy of
    /// itself. The chain runs until StopAllCoroutines.
    /// </summary>
    IEnumerator CheckForBonus() {
        yield return new WaitForSeconds(10f);
        if (!hasBonus) {
            // The integer overload excludes the upper bound, so any list index can be picked.
            bonusTransformToActivate = bonusObjects[Random.Range(0, bonusObjects.Count)];
            bonusObjectNewPosition = TreeManager.instance.GetLastTreePosition();
            // The bonus appears at the newest tree's height at a random x between -1 and 1.
            bonusObjectNewPosition.x = Random.Range(-1f, 1f);
            bonusTransformToActivate.position = bonusObjectNewPosition;
            bonusTransformToActivate.gameObject.SetActive(true);
            hasBonus = true;
        }
        StartCoroutine(CheckForBonus());
    }
}
#pragma warning restore 0618
