// The start: builds the game's scene in code and its prefabs, as the engine would load them, then
// plays it in frames of 1/60 s from the player's input, one line at a time on standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// This is printed for any line that matches none of the four forms, including a word with a
	/// number that does not parse.
	/// </summary>
	const string Usage = "input lines: tilt X Y | tap | back | wait S";
	/// <summary>
	/// Every SpriteRenderer made by Image shares this one sprite.
	/// </summary>
	static readonly Sprite blank = new Sprite ();

	public static void Main ()
	{
		// BuildScene clears the engine first, so the scene starts at time 0 with no input.
		ForestGlowManager forestGlow = BuildScene ();
		string line;
		// The loop ends at the end of input or once a back key has made the game quit.
		while (!Application.hasQuit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			float x = 0, y = 0;
			// A tilt plays no frame. The acceleration stays set for every later frame until
			// another tilt replaces it. float.TryParse reads the numbers in the current culture.
			if (words.Length == 3 && words [0] == "tilt" && float.TryParse (words [1], out x) && float.TryParse (words [2], out y)) {
				Input.acceleration = new Vector3 (x, y, 0);
			} else if (line == "tap") {
				// The touch is added before the frame and cleared at the end of it, so the game
				// sees it for exactly one frame.
				Input.touches.Add (new Touch { phase = TouchPhase.Began });
				Play (forestGlow, 1);
			} else if (line == "back") {
				Input.keysDown.Add (KeyCode.Escape);
				Play (forestGlow, 1);
			} else if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], out x)) {
				// The number of frames is S × 60, rounded: "wait 1.5" plays 90 frames, "wait 0.01"
				// plays 1, and zero or a negative S plays none.
				Play (forestGlow, (int)Math.Round (x * 60));
			} else {
				Console.WriteLine (Usage);
			}
		}
	}

	/// <summary>
	/// This counts every frame played since the start and is never reset by a new run. That keeps
	/// the once-a-second report on whole seconds of total game time.
	/// </summary>
	static int frames;
	/// <summary>
	/// This holds whether the results were active at the last check, so their line is printed once,
	/// when they appear.
	/// </summary>
	static bool showingResults;

	// Prints the run once a second, and the results when they show.
	static void Play (ForestGlowManager forestGlow, int frameCount)
	{
		GameManager game = forestGlow.gameManagerRef;
		GameResultManager results = forestGlow.gameResultManagerRef;
		for (int i = 0; i < frameCount && !Application.hasQuit; i++) {
			Engine.PlayFrame (1 / 60f);
			if (results.gameObject.activeSelf != showingResults) {
				showingResults = !showingResults;
				if (showingResults) {
					// An active GameOver part means the run ended early. Otherwise the results
					// show the complete screen.
					Console.WriteLine (results.gameOverInfoRef.activeSelf ? "game over: " + results.currentScoreRef.text + ", " + results.highScoreRef.text : "game complete");
				}
			}
			// A report is printed every 60th frame, one each second, unless the results are
			// showing. frames / 60 is integer division, giving whole seconds.
			if (++frames % 60 == 0 && !showingResults) {
				Vector3 position = game.mainLightRef.transform.position;
				Console.WriteLine ("{0} s: timer \"{1}\", light alpha {2:0.00}, spot {3:0.#}, at ({4:0.00}, {5:0.00})", frames / 60, game.timer.text, game.mainLightRef.GetComponent<SpriteRenderer> ().color.a, game.lightRef.GetComponent<Light> ().spotAngle, position.x, position.y);
			}
		}
	}

	// Blank placeholders stand for the art and the sounds. Trees stand at x ±2.5, so a lane in the
	// middle stays clear, with their points in it.
	public static ForestGlowManager BuildScene ()
	{
		Engine.ClearScene ();
		ForestGlowManager forestGlow = new GameObject ("ForestGlowManager").AddComponent<ForestGlowManager> ();
		SoundManager sound = new GameObject ("SoundManager").AddComponent<SoundManager> ();
		sound.pointIncrementSound = Make ("PointIncrementSound", sound.transform, 0, 0).AddComponent<AudioSource> ();
		sound.gameplaySound = Make ("GameplaySound", sound.transform, 0, 0).AddComponent<AudioSource> ();
		sound.bonusSound = Make ("BonusSound", sound.transform, 0, 0).AddComponent<AudioSource> ();
		sound.treeHitSound = Make ("TreeHitSound", sound.transform, 0, 0).AddComponent<AudioSource> ();

		GameManager game = forestGlow.gameManagerRef = new GameObject ("Gameplay").AddComponent<GameManager> ();
		game.forestGlowManagerRef = forestGlow;
		game.timer = Make ("Timer", game.transform, 0, 0).AddComponent<TextMesh> ();
		game.bgRef = Image ("Background", game.transform, 0, 0);
		game.bonusObjectParent = Make ("Bonuses", game.transform, 0, 0).transform;
		game.bonusObjects = new List<Transform> ();
		for (int i = 1; i <= 3; i++) {
			// The bonuses start inactive, out of the lane at (100, 0, -1), and the tests check
			// that they return there.
			GameObject bonus = Collider (Image ("Bonus_" + i, game.bonusObjectParent, 100, 0, "Bonus_" + i), 0.5f);
			bonus.transform.position = new Vector3 (100, 0, -1);
			bonus.AddComponent<BonusObject> ();
			bonus.SetActive (false);
			game.bonusObjects.Add (bonus.transform);
		}

		// The light starts at alpha 0.7 with a half-unit square box.
		MainLight light = game.mainLightRef = Collider (Image ("MainLight", game.transform, 0, 0), 0.5f).AddComponent<MainLight> ();
		light.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.7f);
		light.speedCount = new Vector3 (0, 0.05f, 0);
		light.particleObject = Make ("Particles", light.transform, 0, 0).transform;
		// The light and the GameManager share this one Lighting. Its Light's spotAngle is the
		// value the report prints.
		Lighting lighting = game.lightRef = light.lightRef = Make ("Lighting", game.transform, 0, 0).AddComponent<Lighting> ();
		lighting.gameObject.AddComponent<Light> ();
		lighting.mainLightTransform = light.transform;
		lighting.bgRef = game.bgRef.transform;

		TreeManager trees = Make ("TreeManager", game.transform, 0, 0).AddComponent<TreeManager> ();
		Make ("SpeedLine", trees.transform, 0, 0, "SpeedLine");
		// The first tree stands below the stack with all its points shown; it is not a child of
		// TreeManager, which pools its children, and it has no collider, so it is never replaced.
		trees.firstTreeRef = Image ("FirstTree", game.transform, 0, 3).AddComponent<Tree> ();
		// The tree stands at y 3, so these two points sit at (-0.8, 2) and (0.8, 3.5).
		trees.firstTreePointsTransform = Make ("Points", trees.firstTreeRef.transform, 0, 0).transform;
		Point (trees.firstTreePointsTransform, -0.8f, -1);
		Point (trees.firstTreePointsTransform, 0.8f, 0.5f);
		// The two prefabs mirror each other on either side of the lane.
		trees.treePrefabsRef = new List<GameObject> { TreePrefab (-2.5f), TreePrefab (2.5f) };

		OtherObjectManager others = game.otherObjectManagerRef = Make ("OtherObjectManager", game.transform, 0, 0).AddComponent<OtherObjectManager> ();
		// The moving object starts at (-1.5, 1) and the still one at (1.5, 4).
		others.otherObjectList = new List<OtherObject> { Other (others.transform, true, -1.5f, 1), Other (others.transform, false, 1.5f, 4) };

		// A 10 × 1 box that starts 6 below the light and follows it.
		Collider (Make ("Resetter", game.transform, 0, -6, "Resetter"), 10, 1).AddComponent<CameraFollow_Script> ().targetObject = light.transform;

		GameObject camera = Make ("Camera", null, 0, 3, "MainCamera");
		// Make put the camera at z 0, so z is set here. ScreenToWorldPoint adds this z, so a
		// screen depth of 10 maps back to z 0.
		camera.transform.position = new Vector3 (0, 3, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraFollow> ().mainLightTransform = light.transform;

		GameResultManager results = forestGlow.gameResultManagerRef = new GameObject ("GameResult").AddComponent<GameResultManager> ();
		results.forestGlowManagerRef = forestGlow;
		results.gameCompleteInfoRef = Make ("GameComplete", results.transform, 0, 0);
		results.gameOverInfoRef = Make ("GameOver", results.transform, 0, 0);
		results.currentScoreRef = Make ("CurrentScore", results.gameOverInfoRef.transform, 0, 1).AddComponent<TextMesh> ();
		results.highScoreRef = Make ("HighScore", results.gameOverInfoRef.transform, 0, -1).AddComponent<TextMesh> ();
		// This is done last, after every reference on the results is set.
		results.gameObject.SetActive (false);
		return forestGlow;
	}

	static GameObject Make (string name, Transform parent, float x, float y, string tag = "Untagged")
	{
		GameObject made = new GameObject (name);
		made.tag = tag;
		// The parent is set before the position, so x and y are offsets from the parent. A null
		// parent makes them world coordinates.
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3 (x, y, 0);
		return made;
	}

	static GameObject Image (string name, Transform parent, float x, float y, string tag = "Untagged")
	{
		GameObject made = Make (name, parent, x, y, tag);
		made.AddComponent<SpriteRenderer> ().sprite = blank;
		return made;
	}

	static GameObject Collider (GameObject target, float width, float height = 0)
	{
		// A height of 0 makes the box square: Collider (x, 0.5f) gives 0.5 × 0.5, and the resetter
		// gets 10 × 1.
		target.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height > 0 ? height : width);
		return target;
	}

	// A point's image is its child, which the trees recolor.
	static Transform Point (Transform parent, float x, float y)
	{
		GameObject point = Collider (Make ("Point", parent, x, y, "Point"), 0.5f);
		Image ("PointImage", point.transform, 0, 0);
		return point.transform;
	}

	// An inactive tree outside the scene, with three points in the lane.
	static GameObject TreePrefab (float x)
	{
		// The tree has no parent, so it stands at world (x, 0) with a 2 × 2 box.
		Tree tree = Collider (Image ("Tree", null, x, 0, "Tree"), 2).AddComponent<Tree> ();
		tree.treeImages = new List<SpriteRenderer> { tree.GetComponent<SpriteRenderer> () };
		tree.pointsList = new List<Transform> ();
		foreach (float pointX in new [] { -0.8f, 0, 0.8f }) {
			// The offset x minus the tree's x puts each point at world x equal to pointX: for the
			// tree at 2.5, -0.8 gives local -3.3. The y steps with x, from -0.8 up to 0.8.
			tree.pointsList.Add (Point (tree.transform, pointX - x, pointX));
		}
		// An inactive object is skipped by Engine.Wake, so the prefab's behaviours never run. Only
		// copies made from it play.
		tree.gameObject.SetActive (false);
		return tree.gameObject;
	}

	static OtherObject Other (Transform parent, bool isMoving, float x, float y)
	{
		OtherObject other = Collider (Image ("OtherObject", parent, x, y), 0.5f).AddComponent<OtherObject> ();
		other.isMoving = isMoving;
		// The two sprites are distinct instances, so a switch between them shows as a different
		// reference.
		other.firstSprite = new Sprite ();
		other.secondSprite = new Sprite ();
		return other;
	}
}
