/*
 * Keeps one set of game sounds that survives scene loads and is reached through the static
 * instance. Every play method returns early while isSoundOn is false, and SetSound reloads that
 * flag from DataManagerScript.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioSource pointIncrementSound;
	public AudioSource gameplaySound;
	public AudioSource bonusSound;
	public AudioSource treeHitSound;

	public bool isSoundOn;


	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
		instance = this;
		isSoundOn = true;
	}

	public void SetSound ()
	{
		isSoundOn = DataManagerScript.isSoundOn ();
	}

	public void PlayGamePlaySound ()
	{
		if (!isSoundOn) {
			return;
		}

		// The gameplay sound starts only when it is idle, so repeated calls do not restart it from
		// the beginning.
		if (gameplaySound.isPlaying) {
			return;
		} else {
			gameplaySound.Play ();
		}
	}

	/// <summary>
	/// Stop and pause ignore isSoundOn, so the track can still be silenced after sound is turned
	/// off.
	/// </summary>
	public void StopGamePlaySound ()
	{
		if (gameplaySound.isPlaying) {
			gameplaySound.Stop ();
		}
	}

	public void PauseGamePlaySound ()
	{
		if (gameplaySound.isPlaying) {
			gameplaySound.Pause ();
		}
	}

	public void PlayIncrementSound ()
	{
		if (!isSoundOn) {
			return;
		}
		pointIncrementSound.Play ();
	}

	public void PlayBonusSound ()
	{
		if (!isSoundOn) {
			return;
		}
		bonusSound.Play ();
	}

	public void PlayTreeHitSound ()
	{
		if (!isSoundOn) {
			return;
		}
		treeHitSound.Play ();
	}



}
