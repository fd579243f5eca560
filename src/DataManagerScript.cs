/*
 * Static store for scores and the sound setting. The current score lives only in memory, while the
 * high score and the sound flag are read from and written to PlayerPrefs under fixed keys, so they
 * survive restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataManagerScript : MonoBehaviour {

    /// <summary>
    /// In-memory only; resetGame and SetCurrentScore overwrite it.
    /// </summary>
    private static int score;
    private static string SoundString = "ForestGlow_Sound";
    private static int highestScore;

    private static string HighScoreString = "ForestGlow_HighScore";

    // Use this for initialization
    void Start () {
		
	}

    public static void resetGame() {
        score = 0;
    }

    public static void SetCurrentScore(int scoreToSet) {
        score = scoreToSet;
    }

    public static int GetCurrentScore() {
        return score;
    }

    /// <summary>
    /// The score is written only when it is strictly greater than the stored value. Ties are not
    /// rewritten, and because the default is 0, a score of 0 is never stored.
    /// </summary>
    public static void CheckAndSetHighScore(int scoreToSave) {
        if (scoreToSave > GetHighScore()) {
            PlayerPrefs.SetInt(HighScoreString, scoreToSave);
        }
    }

    public static int GetHighScore() {
        return PlayerPrefs.GetInt(HighScoreString, 0);
    }

    /// <summary>
    /// Only a stored 1 counts as on; any other stored value counts as off.
    /// </summary>
    public static bool isSoundOn() {
        
        if (PlayerPrefs.HasKey(SoundString)) {
            if (PlayerPrefs.GetInt(SoundString) == 1) {
                return true;
            } else {
                return false;
            }
        } else {
            // The first query with no stored key writes 1, so sound defaults to on and the key
            // exists from then on.
            PlayerPrefs.SetInt(SoundString, 1);
            return true;
        }
    }

    public static void setSoundTo(bool state) {
        if (state) { 
            PlayerPrefs.SetInt(SoundString, 1);
        } else {
            PlayerPrefs.SetInt(SoundString, 0);
        }
    }
}
