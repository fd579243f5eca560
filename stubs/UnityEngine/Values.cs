// Stand-in for the Unity engine's value types and maths: Vector2, Vector3, Color, Mathf, Random.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 vector)
		{
			return new Vector3 (vector.x, vector.y, 0);
		}

		public static implicit operator Vector2 (Vector3 vector)
		{
			return new Vector2 (vector.x, vector.y);
		}
	}

	/// <summary>
	/// Unlike Unity's Vector3, this one has no == operator and no scaling by a number.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return new Vector3 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t), Mathf.Lerp (a.z, b.z, t));
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1, 1, 1, 1); }
		}
	}

	public static class Mathf
	{
		public static float Abs (float value)
		{
			return System.Math.Abs (value);
		}

		public static float Clamp (float value, float min, float max)
		{
			return System.Math.Clamp (value, min, max);
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp (t, 0, 1);
		}
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		// max is excluded.
		public static int Range (int min, int max)
		{
			return generator.Next (min, max);
		}

		// max is included.
		public static float Range (float min, float max)
		{
			return min + (max - min) * (generator.Next (16777217) / 16777216f);
		}
	}
}
