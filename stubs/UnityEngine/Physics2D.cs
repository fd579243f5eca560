// Stand-in for the Unity engine's 2D physics types: box triggers only, found by Engine each frame.
namespace UnityEngine
{
	public class Collider2D : Component
	{
	}

	// The box is centred on the object.
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		internal bool Overlaps (BoxCollider2D other)
		{
			Vector3 distance = transform.position - other.transform.position;
			return Mathf.Abs (distance.x) * 2 < size.x + other.size.x && Mathf.Abs (distance.y) * 2 < size.y + other.size.y;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collision2D
	{
	}
}
