/*
 * Switches the scene between the gameplay object and the result panel. Start shows gameplay,
 * ShowGameResults hides gameplay and picks the complete or game-over view, and RestartGame shows
 * gameplay again before telling GameManager to restart.
 */
using UnityEngine;

public class ForestGlowManager : MonoBehaviour
{
	public GameManager gameManagerRef;
	public GameResultManager gameResultManagerRef;

	// Use this for initialization
	void Start ()
	{
		StartGameplay ();
	}

	void StartGameplay ()
	{

		gameResultManagerRef.gameObject.SetActive (false);
		gameManagerRef.gameObject.SetActive (true);
	}

	public void ShowGameResults (bool isGameComplete)
	{		
		gameManagerRef.gameObject.SetActive (false);
		gameResultManagerRef.gameObject.SetActive (true);

		if (isGameComplete) {
			gameResultManagerRef.ShowGameComplete ();
		} else {
			gameResultManagerRef.ShowGameOver ();
		}

	}

	public void RestartGame ()
	{
		StartGameplay ();
		gameManagerRef.RestartGame ();
	}

	void Update ()
	{

		// Escape quits the app.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
