// Stand-in for the Unity engine's rendering, light, sound and camera components. Nothing is drawn;
// a sound that plays, like the phone's motor, writes one line to standard output.
using System;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Component
	{
		public float spotAngle = 30;
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Console.WriteLine ("sound: " + gameObject.name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void Pause ()
		{
			isPlaying = false;
		}
	}

	public static class Handheld
	{
		public static void Vibrate ()
		{
			Console.WriteLine ("vibrate");
		}
	}

	// An orthographic camera: orthographicSize is half the height of the view in world units.
	public class Camera : Component
	{
		const float orthographicSize = 5;

		// The active camera tagged MainCamera.
		public static Camera main {
			get { return Engine.objects.Find (found => found.activeInHierarchy && found.CompareTag ("MainCamera"))?.GetComponent<Camera> (); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 center = transform.position;
			return new Vector3 (center.x + (position.x - Screen.width / 2f) * unitsPerPixel, center.y + (position.y - Screen.height / 2f) * unitsPerPixel, center.z + position.z);
		}
	}
}
