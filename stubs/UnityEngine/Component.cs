// Stand-in for the Unity engine's Component, Transform and MonoBehaviour, with its coroutines:
// only what the game's scripts, its start and its tests call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public bool CompareTag (string tag)
		{
			return gameObject.CompareTag (tag);
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	// Positions are offsets from the parent, with no rotation or scale.
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);

		public Vector3 position {
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		// A new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				parentTransform?.children.Add (this);
				position = worldPosition;
			}
		}

		// The children, inactive ones too.
		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake;
		internal bool started;
		int stops;
		readonly List<(IEnumerator routine, double at, int frame)> waiting = new List<(IEnumerator, double, int)> ();

		// Runs the routine to its first yield at once; a WaitForSeconds it yields resumes it on the
		// first later frame at which that much game time has passed.
		public void StartCoroutine (IEnumerator routine)
		{
			int stopsBefore = stops;
			if (routine.MoveNext () && stops == stopsBefore) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add ((routine, Engine.time + (wait == null ? 0 : wait.seconds), Engine.frameCount));
			}
		}

		public void StopAllCoroutines ()
		{
			stops++;
			waiting.Clear ();
		}

		internal void ResumeCoroutines ()
		{
			foreach (var entry in waiting.ToArray ()) {
				if (waiting.Contains (entry) && entry.frame < Engine.frameCount && entry.at <= Engine.time) {
					waiting.Remove (entry);
					StartCoroutine (entry.routine);
				}
			}
		}
	}
}
