// Stand-in for the Unity engine's Object and GameObject, which can't be had here: only what the
// game's scripts, its start and its tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool (Object exists)
		{
			return exists != null;
		}

		// There is one scene only, so every object is kept already.
		public static void DontDestroyOnLoad (Object target)
		{
		}

		// Copies the object with its children and components; a public field that points inside the
		// copied hierarchy, also from a list, points at the copy.
		public static GameObject Instantiate (GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, copies);
			copy.name += "(Clone)";
			copy.transform.localPosition = original.transform.position;
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					foreach (FieldInfo field in pair.Key.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
						field.SetValue (pair.Value, Relink (field.GetValue (pair.Key), copies));
					}
				}
			}
			Engine.Wake (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copies [original] = copy;
			copies [original.transform] = copy.transform;
			foreach (Component component in original.components.Skip (1)) {
				copies [component] = copy.Attach ((Component)Activator.CreateInstance (component.GetType ()));
			}
			foreach (Transform child in original.transform) {
				Copy (child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		static object Relink (object value, Dictionary<Object, Object> copies)
		{
			if (value is Object target && copies.ContainsKey (target)) {
				return copies [target];
			}
			if (value is IList list) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) {
					copy.Add (Relink (item, copies));
				}
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Attach (new Transform ());
			Engine.objects.Add (this);
		}

		public Transform transform {
			get { return (Transform)components [0]; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool CompareTag (string tag)
		{
			return this.tag == tag;
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = Attach (new T ());
			if (component is MonoBehaviour behaviour) {
				Engine.Wake (behaviour);
			}
			return component;
		}

		internal T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Becoming active wakes the behaviours of the object and its children; becoming inactive
		// stops their coroutines.
		public void SetActive (bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (activeInHierarchy == wasActive) {
				return;
			}
			if (value) {
				Engine.Wake (this);
			} else {
				foreach (MonoBehaviour behaviour in Engine.Behaviours (this)) {
					behaviour.StopAllCoroutines ();
				}
			}
		}

		// Sent only while the object is active.
		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Send (behaviour, methodName, value);
			}
		}
	}
}
