// A stand-in for the Unity engine: 2D bodies and colliders, moved and tested by Engine's physics step.
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		internal Vector2 force;

		public void AddForce (Vector2 force) {
			this.force += force;
		}
	}

	public class Collider2D : Component {
		public bool isTrigger;
		internal virtual Vector2 half { get { return Vector2.zero; } }
		internal virtual float round { get { return 0; } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size;
		internal override Vector2 half { get { return size / 2; } }
	}

	public class CircleCollider2D : Collider2D {
		public float radius;
		internal override float round { get { return radius; } }
	}

	public class Collision2D {
	}
}
