// Stand-in for Unity's 2D physics (UnityEngine): axis-aligned box colliders, moving bodies, trigger messages and queries.
using System.Collections.Generic;

namespace UnityEngine {

	public abstract class Collider2D : Behaviour {
		public abstract Bounds bounds { get; }

		internal bool Active { get { return enabled && !destroyed && go.Live; } }

		internal Rigidbody2D Body {
			get {
				for(Transform t = transform; t != null; t = t.par) {
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if(body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public Vector2 offset;

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				// Rotation is ignored, so bounds stay axis-aligned, unlike Unity, which turns the
				// box with its transform.
				return new Bounds(transform.position + Vector3.Scale(offset, s), Physics2D.Abs(Vector3.Scale(size, s)));
			}
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public struct RaycastHit2D {
		public Vector2 point;
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D {
		internal static HashSet<long> touching = new HashSet<long>();

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

		internal static bool Overlap(Bounds a, Bounds b) {
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
		}

		static List<Collider2D> Colliders() {
			List<Collider2D> list = EngineLoop.Live<Collider2D>();
			list.RemoveAll(delegate(Collider2D c) { return !c.enabled; });
			return list;
		}

		// OnTriggerEnter2D on the first overlapping frame, OnTriggerStay2D after, when one side has a body.
		internal static void SendTriggers() {
			List<Collider2D> all = Colliders();
			Bounds[] box = new Bounds[all.Count];
			for(int i = 0; i < all.Count; i++) box[i] = all[i].bounds;
			HashSet<long> now = new HashSet<long>();
			for(int i = 0; i < all.Count; i++) {
				for(int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					if(!Overlap(box[i], box[j]) || !a.Active || !b.Active || a.Body == b.Body) continue;
					long key = (long)a.GetInstanceID() << 32 | (uint)b.GetInstanceID();
					now.Add(key);
					string message = touching.Contains(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Send(a, b, message);
					Send(b, a, message);
				}
			}
			touching = now;
		}

		static void Send(Collider2D self, Collider2D other, string message) {
			self.gameObject.SendMessage(message, other);
			Rigidbody2D body = self.Body;
			if(body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, other);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			RaycastHit2D hit = new RaycastHit2D();
			Vector2 d = direction.normalized;
			float best = distance;
			foreach(Collider2D c in Colliders()) {
				if((layerMask & 1 << c.gameObject.layer) == 0) continue;
				Bounds b = c.bounds;
				float near = 0f, far = best;
				if(Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far)
					&& (hit.collider == null || near < best)) {
					best = near;
					hit.collider = c;
					hit.point = origin + d * near;
				}
			}
			return hit;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far) {
			if(Mathf.Abs(d) < 1e-9f) return o >= min && o <= max;
			float t0 = (min - o) / d, t1 = (max - o) / d;
			near = Mathf.Max(near, Mathf.Min(t0, t1));
			far = Mathf.Min(far, Mathf.Max(t0, t1));
			return near <= far;
		}

		public static Collider2D[] OverlapPointAll(Vector2 point) {
			List<Collider2D> list = Colliders();
			list.RemoveAll(delegate(Collider2D c) { return !c.bounds.Contains(new Vector3(point.x, point.y, c.bounds.center.z)); });
			return list.ToArray();
		}
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}
}
