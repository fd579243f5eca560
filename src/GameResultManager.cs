/*
 * Shows the result panel. ShowGameOver fills in the current and high scores from
 * DataManagerScript, while ShowGameComplete shows the complete info with no scores. Update waits
 * for a restart tap only after a game over.
 */
using UnityEngine;

//This script is used to handle the game over panel
public class GameResultManager : MonoBehaviour
{
	public GameObject gameCompleteInfoRef;
	public GameObject gameOverInfoRef;
	public ForestGlowManager forestGlowManagerRef;

	public TextMesh currentScoreRef;
	public TextMesh highScoreRef;

	bool isGameOver;
	public string highScoreMsg = "Highest Score: ";

	void Start ()
	{
		
	}

	public void ShowGameOver ()
	{
		isGameOver = true;
		Debug.Log ("ShowGameOver");
		currentScoreRef.text = DataManagerScript.GetCurrentScore ().ToString ();
		highScoreRef.text = highScoreMsg + DataManagerScript.GetHighScore ();

		gameCompleteInfoRef.SetActive (false);
		gameOverInfoRef.SetActive (true);
	}

	public void ShowGameComplete ()
	{
		isGameOver = false;
		Debug.Log ("ShowGameComplete");
		gameOverInfoRef.SetActive (false);
		gameCompleteInfoRef.SetActive (true);
	}


	void Update ()
	{
		if (isGameOver) {
			CheckToRestart ();
		}
	}

	void CheckToRestart ()
	{
		// A touch is checked first, and a mouse click is checked only when no finger is down.
		// Either one restarts only on the frame the press begins.
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				Debug.Log ("RestartGame");
				forestGlowManagerRef.RestartGame ();
			}
		} else if (Input.GetMouseButtonDown (0)) {
			Debug.Log ("Mousedown restarting game");
			forestGlowManagerRef.RestartGame ();
		}
	}


}
