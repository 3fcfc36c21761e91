// Engine stand-in (Unity): physics without a solver or gravity. A non-kinematic Rigidbody moves by its
// velocity and turns by its angular velocity each step; colliders have axis-aligned bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>Radians per second.</summary>
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float angularDrag = 0.05f;
	}

	public class Collider : Component {
		public bool isTrigger;
		/// <summary>The box the collider fills, in the object's own space.</summary>
		public Vector3 center, size = Vector3.one;
		/// <summary>The world box round the turned collider.</summary>
		public Bounds bounds {
			get {
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				Quaternion r = transform.rotation;
				Vector3 x = r * new Vector3(s.x, 0, 0), y = r * new Vector3(0, s.y, 0), z = r * new Vector3(0, 0, s.z);
				return new Bounds(transform.TransformPoint(center), new Vector3(
					Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z)));
			}
		}
	}
	public class BoxCollider : Collider { }
	/// <summary>Its box is the size the scene gives.</summary>
	public class MeshCollider : Collider { }

	public static class Physics {
		internal static List<(Collider, Collider)> ignored = new List<(Collider, Collider)>();

		internal static void step(float dt) {
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Rigidbody body in go.components.OfType<Rigidbody>())
						if (!body.isKinematic) {
							Transform t = body.transform;
							t.position = t.position + body.velocity * dt;
							if (body.angularVelocity != Vector3.zero)
								t.rotation = Quaternion.Euler(body.angularVelocity * (dt * Mathf.Rad2Deg)) * t.rotation;
						}
		}

		static IEnumerable<Bounds> solid() {
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Collider c in go.components.OfType<Collider>())
						if (!c.isTrigger) yield return c.bounds;
		}
		/// <summary>True when any collider but a trigger overlaps the box.</summary>
		public static bool CheckBox(Vector3 center, Vector3 halfExtents) {
			Bounds box = new Bounds(center, halfExtents * 2);
			return solid().Any(b => b.Intersects(box));
		}
		public static bool CheckSphere(Vector3 position, float radius) {
			return solid().Any(b => b.Distance(position) <= radius);
		}
		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); }
	}
}
