// Stand-in for the engine's physics (not the engine): a plain rigidbody step with a ground at y = 0.
using System;
using System.Linq;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeAll = 126
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public RigidbodyConstraints constraints;
		Vector3 force;

		public void AddForce(Vector3 f) => force += f;
		// Falls off to 0 at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (distance < explosionRadius) {
				force += (distance > 0 ? away / distance : Vector3.up) * explosionForce * (1 - distance / explosionRadius);
			}
		}

		internal void Step(float dt) {
			Vector3 f = force;
			force = Vector3.zero;
			if (isKinematic) return;
			velocity += (f / mass + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero)) * dt;
			velocity *= Math.Max(0f, 1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
			Vector3 p = transform.position + velocity * dt;
			if (useGravity && p.y < 0) {
				p.y = 0;
				velocity.y = Math.Max(0f, velocity.y);
			}
			transform.position = p;
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Physics {
		/// <summary>
		/// This measures only from each collider's object position and ignores BoxCollider size,
		/// whereas Unity tests whether the collider's volume touches the sphere; disabled colliders
		/// and inactive objects are left out.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Engine.FindAll<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy && (c.transform.position - position).magnitude <= radius).ToArray();
	}
}
