/*
 * Each test builds the scene with the start's own BuildScene, plays it through Engine.PlayFrame,
 * and sets input, positions or stored values directly before checking the results. The engine,
 * Input and PlayerPrefs are static and shared by every test, so the tests must not run in
 * parallel. xUnit creates a new instance for each test, and the constructor clears the stored
 * values and rebuilds the scene, so each test starts from the same state. Hit and HitTree place an
 * object on the light so that the engine's trigger pass sends OnTriggerEnter2D, and Output
 * captures the lines that the sound and vibration stubs write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test builds the scene with the start's own method and plays it in frames of 1/60 s.
public class GameTests
{
	/// <summary>
	/// These are read once, just after the scene is built. BuildScene makes new objects, so they
	/// never point into another test's scene.
	/// </summary>
	readonly ForestGlowManager forestGlow;
	readonly GameManager game;
	readonly MainLight light;
	readonly GameResultManager results;

	public GameTests ()
	{
		// PlayerPrefs lives for the whole process, so without this a high score or sound setting
		// from an earlier test would carry over.
		PlayerPrefs.DeleteAll ();
		forestGlow = Program.BuildScene ();
		game = forestGlow.gameManagerRef;
		light = game.mainLightRef;
		results = forestGlow.gameResultManagerRef;
	}

	static void Play (float seconds)
	{
		// The frame count is seconds × 60, rounded: Play (0.2f) plays 12 frames, Play (1 / 60f)
		// plays 1, and Play (4.1f) plays 246.
		for (int i = 0; i < Math.Round (seconds * 60); i++) {
			Engine.PlayFrame (1 / 60f);
		}
	}

	/// <summary>
	/// The previous writer is put back in finally, so a failing action does not leave later tests
	/// writing into this buffer.
	/// </summary>
	static string Output (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter written = new StringWriter ();
		Console.SetOut (written);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return written.ToString ();
	}

	float Alpha {
		get { return light.GetComponent<SpriteRenderer> ().color.a; }
	}

	float Spot {
		get { return game.lightRef.GetComponent<Light> ().spotAngle; }
	}

	Transform Resetter {
		// Single throws unless exactly one child of Gameplay is tagged Resetter.
		get { return game.transform.Cast<Transform> ().Single (child => child.CompareTag ("Resetter")); }
	}

	static Transform FirstTreePoint {
		// The first child is the first point that BuildScene added, at local (-0.8, -1) on the
		// tree at y 3, so it stands at (-0.8, 2).
		get { return TreeManager.instance.firstTreePointsTransform.Cast<Transform> ().First (); }
	}

	static List<Tree> Trees ()
	{
		// Only active children tagged Tree are kept. This leaves out pooled inactive trees, the
		// SpeedLine, and the first tree, which is not a child of TreeManager.
		return TreeManager.instance.transform.Cast<Transform> ().Where (child => child.gameObject.activeSelf && child.CompareTag ("Tree")).Select (child => child.GetComponent<Tree> ()).ToList ();
	}

	static float[] TreeHeights ()
	{
		return Trees ().Select (tree => tree.transform.position.y).OrderBy (y => y).ToArray ();
	}

	static IEnumerable<float> PointAlphas ()
	{
		// Each point has exactly one child, its PointImage, and that child's colour is what gets
		// read here.
		return Trees ().Select (tree => tree.pointsList [0].Cast<Transform> ().Single ().GetComponent<SpriteRenderer> ().color.a);
	}

	static IEnumerable<float> ImageAlphas ()
	{
		return Trees ().Select (tree => tree.treeImages [0].color.a);
	}

	// Puts what is to be hit on the light, and plays the frame that hits it.
	void Hit (Transform target)
	{
		// At the same position the distance is zero, so the boxes overlap for any size. The frame
		// then counts as the pair's first overlap.
		target.position = light.transform.position;
		Play (1 / 60f);
	}

	// The top tree is the farthest from the light, so it touches nothing yet; after the hit it
	// goes back out of the lane, and a frame passes for the light to leave it.
	string HitTree ()
	{
		Transform tree = Trees ().OrderBy (found => found.transform.position.y).Last ().transform;
		Vector3 stood = tree.position;
		string output = Output (() => Hit (tree));
		// Engine sends the message only for a pair that did not overlap in the frame before.
		// Moving the tree back and playing a frame clears the pair, so a later HitTree on the same
		// tree counts again.
		tree.position = stood;
		Play (1 / 60f);
		return output;
	}

	void Tap (TouchPhase phase = TouchPhase.Began)
	{
		Input.touches.Add (new Touch { phase = phase });
	}

	bool IsParked (Transform bonus)
	{
		// Parked means the state BuildScene left the bonus in: inactive, under Bonuses, at exactly
		// (100, 0, -1).
		return !bonus.gameObject.activeSelf && bonus.parent == game.bonusObjectParent && bonus.position.Equals (new Vector3 (100, 0, -1));
	}

	[Fact]
	public void ARunStartsAndItsTimerCounts ()
	{
		Play (0.2f);
		Assert.True (game.gameObject.activeSelf);
		Assert.False (results.gameObject.activeSelf);
		// Five pooled trees stand 2 apart, from y 6 to 14.
		Assert.Equal (new float [] { 6, 8, 10, 12, 14 }, TreeHeights ());
		Assert.True (SoundManager.instance.gameplaySound.isPlaying);
		Play (0.3f);
		Assert.Equal (89, Spot);
		Assert.True (light.transform.position.y > 0);
		Assert.Equal ("0 lt", game.timer.text);
		Play (1);
		Assert.Equal ("1 lt", game.timer.text);
	}

	[Fact]
	public void TiltSteersTheLightWithinTheEdgesAndSpeedRisesEveryTenSeconds ()
	{
		Play (10.5f);
		// 10.5 s crosses the ten-second mark once, so speed rises by one step of 0.01.
		Assert.Equal (light.initialSpeedCount.y + 0.01f, light.speedCount.y, 4);
		Input.acceleration = new Vector3 (0.2f, 0, 0);
		Play (1 / 60f);
		Assert.Equal (0.06f, light.transform.position.x, 4);
		light.transform.position = new Vector3 (1.95f, light.transform.position.y, 0);
		Input.acceleration = new Vector3 (1, 0.5f, 0);
		Play (1 / 60f);
		// From x 1.95 a full tilt only reaches 1.955 in a frame, so the edge holds the light
		// there.
		Assert.Equal (1.955f, light.transform.position.x, 4);
		Input.acceleration = new Vector3 (-0.01f, 0.5f, 0);
		Play (1 / 60f);
		Assert.True (light.transform.position.x > 1.955f);
	}

	[Fact]
	public void CameraLightingAndResetterFollowTheLight ()
	{
		Play (0.5f);
		Input.acceleration = new Vector3 (1, 0.5f, 0);
		Play (1);
		Vector3 at = light.transform.position;
		Vector3 camera = Camera.main.transform.position;
		Assert.True (at.x > 1.9f);
		Assert.InRange (camera.x, 0.9f, 1);
		Assert.InRange (camera.y - at.y, 2.4f, 3);
		Vector3 lighting = game.lightRef.transform.position;
		Assert.InRange (at.x - lighting.x, 0, 0.01f);
		Assert.InRange (at.y - lighting.y, 0, 0.051f);
		Transform resetter = Resetter;
		// The resetter trails the light by 6, plus up to one frame's rise.
		Assert.InRange (at.y - resetter.position.y, 6, 6.051f);
	}

	[Fact]
	public void TreesThatReachTheResetterAreStackedOnTopFromThePool ()
	{
		Play (6);
		Transform resetter = Resetter;
		List<Tree> trees = Trees ();
		Assert.Equal (5, trees.Count);
		Assert.All (trees, tree => Assert.True (tree.transform.position.y > resetter.position.y));
		Assert.True (trees.Max (tree => tree.transform.position.y) > 14);
		Assert.All (trees.Where (tree => tree.transform.position.y > light.transform.position.y + 1), tree => Assert.Single (tree.pointsList, point => point.gameObject.activeSelf));
		Tree pooled = TreeManager.instance.TreesPool [0].GetComponent<Tree> ();
		pooled.transform.position = new Vector3 (0, -1, 0);
		// A pooled tree moved below the light gets no point when ActivatePoint runs.
		pooled.ActivatePoint ();
		Assert.DoesNotContain (pooled.pointsList, point => point.gameObject.activeSelf);
	}

	[Fact]
	public void APointBrightensTheLightAndTheTreesUntilTheLightIsFull ()
	{
		Play (0.5f);
		Transform point = FirstTreePoint;
		Hit (point);
		Play (0.3f);
		// One point lifts the alpha from 0.7 to 0.8. The spot angle follows it as alpha × 179: 0.8
		// × 179 = 143.2.
		Assert.Equal (0.8f, Alpha, 4);
		Assert.True (SoundManager.instance.pointIncrementSound.isPlaying);
		Assert.Equal (0.8f * 179, Spot, 2);
		Assert.False (point.gameObject.activeSelf);
		Assert.All (PointAlphas (), alpha => Assert.Equal (0.6f, alpha, 4));
		Assert.All (ImageAlphas (), alpha => Assert.Equal (0.6f, alpha, 4));
		foreach (Tree tree in Trees ().Take (2)) {
			Hit (tree.pointsList.Single (treePoint => treePoint.gameObject.activeSelf));
			Play (0.3f);
		}
		// Two more points fill the light to 1. A third point is still taken, but alpha stays at 1.
		Assert.Equal (1, Alpha, 4);
		Assert.Equal (179, Spot, 2);
		point = Trees () [2].pointsList.Single (treePoint => treePoint.gameObject.activeSelf);
		Hit (point);
		Play (0.3f);
		Assert.False (point.gameObject.activeSelf);
		Assert.Equal (1, Alpha, 4);
		Assert.Equal (179, Spot, 2);
		Assert.All (PointAlphas (), alpha => Assert.Equal (0.8f, alpha, 4));
	}

	[Fact]
	public void TreesDimTheLightAndTheSecondHitEndsTheRun ()
	{
		// Stored first so the game-over screen shows 5 and not this run's score.
		DataManagerScript.CheckAndSetHighScore (5);
		Play (1.4f);
		Assert.Contains ("vibrate", HitTree ());
		Play (0.3f);
		Assert.Equal (0.5f, Alpha, 4);
		Assert.Equal (0.5f * 179, Spot, 2);
		Assert.All (PointAlphas (), alpha => Assert.Equal (0.5f, alpha, 4));
		Assert.All (ImageAlphas (), alpha => Assert.Equal (0.3f, alpha, 4));
		HitTree ();
		Assert.False (game.gameObject.activeSelf);
		Assert.True (results.gameOverInfoRef.activeInHierarchy);
		// The run ends after about 1.7 s of play, and the score is the whole seconds, 1.
		Assert.Equal (1, DataManagerScript.GetCurrentScore ());
		Assert.Equal ("1", results.currentScoreRef.text);
		Assert.Equal ("Highest Score: 5", results.highScoreRef.text);
	}

	[Fact]
	public void ABonusAppearsAtTheTopEveryTenSecondsWhileNoneIsOut ()
	{
		Play (10);
		Assert.DoesNotContain (game.bonusObjects, bonus => bonus.gameObject.activeSelf);
		// This waits up to half a second past the ten-second mark for the bonus to appear.
		for (int i = 0; i < 30 && !game.bonusObjects.Any (bonus => bonus.gameObject.activeSelf); i++) {
			Play (1 / 60f);
		}
		Transform shown = Assert.Single (game.bonusObjects, bonus => bonus.gameObject.activeSelf);
		Assert.InRange (shown.position.y, TreeManager.instance.GetLastTreePosition ().y - 0.3f, TreeManager.instance.GetLastTreePosition ().y);
		Assert.InRange (shown.position.x, -1, 1);
		shown.position = new Vector3 (0.5f, shown.position.y, -1);
		Play (0.1f);
		// The bonus stays where it is put, since x is unchanged 0.1 s later.
		Assert.Equal (0.5f, shown.position.x, 4);
		// Out of the light's reach for the next ten seconds.
		shown.position = new Vector3 (0, 1000, -1);
		Play (10.5f);
		// The same bonus is still the only one out, because a bonus already out keeps a new one
		// from appearing.
		Assert.Same (shown, Assert.Single (game.bonusObjects, bonus => bonus.gameObject.activeSelf));
	}

	[Fact]
	public void BonusesFillTheLightOrGuardItForFiveSeconds ()
	{
		Play (0.5f);
		Transform bonus1 = game.bonusObjects [0], bonus2 = game.bonusObjects [1], bonus3 = game.bonusObjects [2];
		bonus3.gameObject.SetActive (true);
		Hit (bonus3);
		// This bonus fills the light on the frame it is hit and is parked at once. The next tree
		// hit drops the alpha from 1 to 0.8.
		Assert.Equal (1, Alpha);
		Assert.True (IsParked (bonus3));
		Play (0.3f);
		Assert.Equal (179, Spot);
		HitTree ();
		Assert.Equal (0.8f, Alpha, 4);

		bonus1.gameObject.SetActive (true);
		Hit (bonus1);
		Assert.Equal (1, Alpha);
		// This bonus rides on the light as a child. A tree hit during the next five seconds does
		// not dim the light, and then the bonus is parked.
		Assert.Same (light.transform, bonus1.parent);
		Play (1);
		HitTree ();
		Assert.Equal (1, Alpha);
		Play (4.1f);
		Assert.True (IsParked (bonus1));
		HitTree ();
		Assert.Equal (0.8f, Alpha, 4);

		bonus2.gameObject.SetActive (true);
		Hit (bonus2);
		// This bonus shows the particles. While they are on, a tree hit does not lower the alpha,
		// and they go out just after five seconds.
		Assert.True (light.particleObject.gameObject.activeSelf);
		Hit (FirstTreePoint);
		Play (0.3f);
		float filled = Alpha;
		HitTree ();
		Assert.True (Alpha >= filled);
		Play (4.4f);
		Assert.True (light.particleObject.gameObject.activeSelf);
		Play (0.3f);
		Assert.False (light.particleObject.gameObject.activeSelf);
		Assert.True (IsParked (bonus2));
	}

	[Fact]
	public void TheMovingSceneryRisesAnimatesAndGoesBackOnRestart ()
	{
		OtherObject moving = game.otherObjectManagerRef.otherObjectList [0];
		SpriteRenderer image = moving.GetComponent<SpriteRenderer> ();
		Play (0.5f);
		Sprite shown = image.sprite;
		Play (0.15f);
		Assert.NotSame (shown, image.sprite);
		Assert.True (moving.transform.position.y > 1.3f);
		Play (3.5f);
		Assert.True (moving.transform.position.y > light.transform.position.y);
		forestGlow.RestartGame ();
		// RestartGame puts the moving object back at the local position BuildScene gave it.
		Assert.Equal (new Vector3 (-1.5f, 1, 0), moving.transform.localPosition);
	}

	[Fact]
	public void ARunOf200SecondsEndsOnTheGameCompleteScreen ()
	{
		// 201 s is needed to pass the 200-second end. A tap on the complete screen does not start
		// a new run.
		Play (201);
		Assert.False (game.gameObject.activeSelf);
		Assert.True (results.gameCompleteInfoRef.activeInHierarchy);
		Assert.False (results.gameOverInfoRef.activeSelf);
		Assert.Equal (200, DataManagerScript.GetCurrentScore ());
		Assert.Equal (200, DataManagerScript.GetHighScore ());
		Tap ();
		Play (0.1f);
		Assert.True (results.gameCompleteInfoRef.activeInHierarchy);
		Assert.False (game.gameObject.activeSelf);
	}

	[Fact]
	public void ATapOrAClickOnTheGameOverScreenStartsANewRun ()
	{
		Play (0.5f);
		HitTree ();
		HitTree ();
		Assert.True (results.gameOverInfoRef.activeInHierarchy);
		Tap ();
		Play (1 / 60f);
		Assert.True (game.gameObject.activeSelf);
		Assert.False (results.gameObject.activeSelf);
		Assert.Equal (new float [] { 6, 8, 10, 12, 14 }, TreeHeights ());
		Assert.All (ImageAlphas (), alpha => Assert.Equal (0.5f, alpha, 4));
		Assert.Equal (Vector3.zero, light.transform.position);
		Assert.Equal (0.7f, Alpha, 4);
		Play (0.4f);
		Assert.Equal (89, Spot);
		Assert.Equal ("0 lt", game.timer.text);

		HitTree ();
		HitTree ();
		// With a finger down, the mouse is not read.
		Tap (TouchPhase.Moved);
		Input.mouseButtonsDown.Add (0);
		Play (1 / 60f);
		Assert.True (results.gameObject.activeSelf);
		// With no touch this frame, the click is read and a new run starts.
		Input.mouseButtonsDown.Add (0);
		Play (1 / 60f);
		Assert.True (game.gameObject.activeSelf);
	}

	[Fact]
	public void TheBackKeyQuits ()
	{
		Play (0.1f);
		Assert.False (Application.hasQuit);
		Input.keysDown.Add (KeyCode.Escape);
		Play (1 / 60f);
		Assert.True (Application.hasQuit);
	}

	[Fact]
	public void TheHighScoreOnlyRisesAndSoundCanBeTurnedOff ()
	{
		DataManagerScript.CheckAndSetHighScore (5);
		DataManagerScript.CheckAndSetHighScore (3);
		Assert.Equal (5, DataManagerScript.GetHighScore ());
		DataManagerScript.CheckAndSetHighScore (7);
		Assert.Equal (7, DataManagerScript.GetHighScore ());
		DataManagerScript.SetCurrentScore (9);
		DataManagerScript.resetGame ();
		Assert.Equal (0, DataManagerScript.GetCurrentScore ());

		Play (0.5f);
		Assert.True (DataManagerScript.isSoundOn ());
		DataManagerScript.setSoundTo (false);
		SoundManager.instance.SetSound ();
		Assert.DoesNotContain ("sound", Output (() => Hit (FirstTreePoint)));
		Assert.Equal (0.8f, Alpha, 4);
	}

	[Fact]
	public void TouchHelpersReadTheFirstTouch ()
	{
		Assert.False (Utility.GetTouchState ());
		foreach (TouchPhase phase in Enum.GetValues<TouchPhase> ()) {
			Input.touches.Clear ();
			Tap (phase);
			Assert.Equal (phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary, Utility.GetTouchState ());
		}
		Input.touches.Clear ();
		Assert.Equal (Vector3.zero, Utility.GetPosition ());
		// (360, 1280) is the top centre of the 720 × 1280 screen.
		Input.touches.Add (new Touch { position = new Vector2 (360, 1280) });
		Assert.Equal (new Vector3 (360, 1280, 0), Utility.GetPosition ());
		// The camera stands at (0, 3, -10) and shows 5 units above and below its centre.
		Assert.Equal (new Vector3 (0, 8, 0), Utility.GetTouchPosition (10));
	}

	[Fact]
	public void PlayerScriptLogsTheHurdleResetterAndStopsAfterACollision ()
	{
		// This test builds its own two objects, so it clears the scene itself.
		Engine.ClearScene ();
		GameObject player = new GameObject ("Player");
		player.AddComponent<BoxCollider2D> ();
		Rigidbody2D body = player.AddComponent<Rigidbody2D> ();
		player.AddComponent<Player_Script> ();
		GameObject hurdle = new GameObject ("Hurdle");
		hurdle.tag = "Hurdle_Resetter";
		hurdle.AddComponent<BoxCollider2D> ();
		// Both boxes are the default 1 × 1 at the origin, so they overlap on the first frame.
		Assert.Contains ("gameover", Output (() => Play (1 / 60f)));
		body.velocity = new Vector2 (1, 2);
		// Engine never sends collision messages, so this one is sent by hand.
		player.SendMessage ("OnCollisionExit2D", new Collision2D ());
		Assert.Equal (new Vector2 (0, 0), body.velocity);
	}
}
