/*
 * Logs when the player touches a Hurdle_Resetter trigger, and zeroes its Rigidbody2D velocity
 * whenever a collision ends.
 */
using UnityEngine;

public class Player_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

    void OnTriggerEnter2D(Collider2D other) {
        if (other.transform.CompareTag("Hurdle_Resetter")) {
            Debug.Log("gameover");
        }
    }

    void OnCollisionExit2D(Collision2D coll) {
        // Clears the velocity left from contact so the body does not keep drifting after the
        // collision.
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
    }
}
