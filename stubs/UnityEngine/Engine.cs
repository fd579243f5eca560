// Stand-in for the Unity engine's player loop, which can't be had here: it plays a scene built in
// code frame by frame, sending the engine's messages, resuming coroutines and finding 2D triggers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static double time;
		internal static int frameCount;
		static bool playing;
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static void ClearScene ()
		{
			objects.Clear ();
			touching.Clear ();
			playing = false;
			time = 0;
			frameCount = 0;
			Input.acceleration = Vector3.zero;
			ClearInput ();
			Application.hasQuit = false;
		}

		// The first frame loads the scene: every Awake and OnEnable runs before any Start.
		public static void PlayFrame (float seconds)
		{
			if (!playing) {
				playing = true;
				foreach (MonoBehaviour behaviour in AllBehaviours ()) {
					Wake (behaviour);
				}
			}
			frameCount++;
			time += seconds;
			foreach (MonoBehaviour behaviour in AllBehaviours ()) {
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			}
			// FixedUpdate runs exactly once per frame here, whereas Unity runs it at its own fixed
			// timestep, zero or more times in a frame.
			Call ("FixedUpdate");
			FindTriggers ();
			Call ("Update");
			foreach (MonoBehaviour behaviour in AllBehaviours ()) {
				if (behaviour.gameObject.activeInHierarchy) {
					behaviour.ResumeCoroutines ();
				}
			}
			ClearInput ();
		}

		static void ClearInput ()
		{
			Input.touches.Clear ();
			Input.keysDown.Clear ();
			Input.mouseButtonsDown.Clear ();
		}

		static List<MonoBehaviour> AllBehaviours ()
		{
			return objects.ToList ().SelectMany (found => found.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static IEnumerable<MonoBehaviour> Behaviours (GameObject root)
		{
			IEnumerable<MonoBehaviour> found = root.components.OfType<MonoBehaviour> ();
			foreach (Transform child in root.transform) {
				found = found.Concat (Behaviours (child.gameObject));
			}
			return found;
		}

		internal static void Wake (GameObject root)
		{
			foreach (MonoBehaviour behaviour in Behaviours (root).ToList ()) {
				Wake (behaviour);
			}
		}

		// Once frames play, an object that becomes active runs Awake the first time, then OnEnable.
		internal static void Wake (MonoBehaviour behaviour)
		{
			if (playing && behaviour.gameObject.activeInHierarchy) {
				if (!behaviour.awake) {
					behaviour.awake = true;
					Send (behaviour, "Awake");
				}
				Send (behaviour, "OnEnable");
			}
		}

		static void Call (string message)
		{
			foreach (MonoBehaviour behaviour in AllBehaviours ()) {
				if (behaviour.started && behaviour.gameObject.activeInHierarchy) {
					Send (behaviour, message);
				}
			}
		}

		internal static void Send (MonoBehaviour target, string message, object argument = null)
		{
			Type type = target.GetType ();
			if (!methods.TryGetValue ((type, message), out MethodInfo method)) {
				method = methods [(type, message)] = type.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			method?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { argument }, null);
		}

		// Two active colliders whose boxes begin to overlap send OnTriggerEnter2D to both objects.
		static void FindTriggers ()
		{
			// Unity sends trigger messages only when one of the pair has a Rigidbody2D and a
			// collider is set as a trigger. Here any two active boxes do, and OnTriggerStay2D and
			// OnTriggerExit2D are never sent.
			List<BoxCollider2D> colliders = objects.Where (found => found.activeInHierarchy).SelectMany (found => found.components.OfType<BoxCollider2D> ()).ToList ();
			HashSet<(BoxCollider2D, BoxCollider2D)> overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					if (colliders [i].Overlaps (colliders [j])) {
						overlapping.Add ((colliders [i], colliders [j]));
					}
				}
			}
			List<(BoxCollider2D, BoxCollider2D)> entering = overlapping.Except (touching).ToList ();
			touching = overlapping;
			foreach ((BoxCollider2D first, BoxCollider2D second) in entering) {
				Trigger (first, second);
				Trigger (second, first);
			}
		}

		static void Trigger (Collider2D target, Collider2D other)
		{
			if (other.gameObject.activeInHierarchy) {
				target.gameObject.SendMessage ("OnTriggerEnter2D", other);
			}
		}
	}
}
