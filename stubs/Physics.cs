// Stand-in for Unity's physics components (Collider, Rigidbody, Collision, Ray, RaycastHit): a box
// collider and a plain body that Host's physics step moves and brings together. No solver, not Unity.
namespace UnityEngine {
	public class Collider : Behaviour {
		public bool isTrigger;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public float drag, angularDrag;
		public Vector3 velocity, angularVelocity;
		internal Vector3 force;
		internal Vector3? moveTo;

		public void AddForce(Vector3 f) => force += f;
		public void AddTorque(Vector3 t) => angularVelocity += t * Time.fixedDeltaTime;
		public void MovePosition(Vector3 p) => moveTo = p;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct Ray { }

	public struct RaycastHit { }
}
