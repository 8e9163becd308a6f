// Stand-in for the engine: box colliders, rigid bodies and the straight-down ray, as plainly as the scripts need.
using System;

namespace UnityEngine {
	public class Collider : Component {
		public bool isTrigger;
	}

	// An axis-aligned box of size around its object's position.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider other) {
			var a = transform.position;
			var b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;

		public Transform transform {
			get { return collider.transform; }
		}
	}

	public static class Physics {
		// Casts straight down: the nearest box below the origin that holds its x and z; a box holding the origin is passed over.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = default;
			foreach (var box in Engine.Active<BoxCollider>()) {
				var center = box.transform.position;
				float top = center.y + box.size.y / 2;
				if (Math.Abs(origin.x - center.x) * 2 > box.size.x || Math.Abs(origin.z - center.z) * 2 > box.size.z) continue;
				if (top >= origin.y || (hitInfo.collider != null && top <= hitInfo.point.y)) continue;
				hitInfo = new RaycastHit { collider = box, point = new Vector3(origin.x, top, origin.z) };
			}
			return hitInfo.collider != null;
		}
	}
}
