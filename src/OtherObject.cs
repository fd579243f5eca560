/*
 * Moves a decoration object. When isMoving is set, it rises 0.01 local units per frame and swaps
 * between two sprites every 0.15 seconds. When it touches a Resetter trigger, it is moved to the
 * newest tree's height at a random x. OtherObjectManager restores every object to its start
 * position through MoveAtOriginalPosition when the game restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OtherObject : MonoBehaviour {

    public bool isMoving;
    private Vector3 position;
    private Vector3 initialPosition;

    public Sprite firstSprite;
    public Sprite secondSprite;
    private SpriteRenderer spriteRef;
    private bool isFirstSprite;

    // Use this for initialization
    void Start () {
        // The position field is the working copy that Update advances, so every reposition writes
        // to it as well.
        initialPosition = position = transform.localPosition;
        spriteRef = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// OnEnable can run before Start, but the animation waits 0.15 seconds before touching
    /// spriteRef, by which time Start has assigned it.
    /// </summary>
    void OnEnable() {
        if (isMoving) {
            StartCoroutine(PlayAnimation());
        }
    }

    // Update is called once per frame
    void Update () {
        if (isMoving) {
            position.y += 0.01f;
            transform.localPosition = position;
        }
    }

    /// <summary>
    /// Moves the object up to the newest tree's height at an x between -1.5 and 1.5, so it appears
    /// again ahead of the player.
    /// </summary>
    void OnTriggerEnter2D(Collider2D colliderInfo) {
        if (colliderInfo.CompareTag("Resetter")) {
            position.y = TreeManager.instance.GetLastTreePosition().y;
            position.x = Random.Range(-1.5f, 1.5f);
            transform.localPosition = position;
        }
    }

    /// <summary>
    /// Self-restarting loop. isFirstSprite starts false, so the first swap shows secondSprite.
    /// </summary>
    IEnumerator PlayAnimation() {
        yield return new WaitForSeconds(0.15f);
        spriteRef.sprite = isFirstSprite ? firstSprite : secondSprite;
        isFirstSprite = !isFirstSprite;
        StartCoroutine(PlayAnimation());
    }

    /// <summary>
    /// Also resets the working copy, so Update continues from the start position instead of jumping
    /// back.
    /// </summary>
    public void MoveAtOriginalPosition() {
        position = initialPosition;
        transform.localPosition = initialPosition;
    }
}
