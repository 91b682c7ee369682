// Stand-in for Unity's renderers, camera, animator and particles (UnityEngine): plain values, visibility and clip events.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Renderer : Behaviour {
		public string sortingLayerName = "Default";
		public int sortingOrder;
		Material mat;
		[NonSerialized] bool visible;

		public Material material {
			get {
				if(mat == null) mat = new Material();
				return mat;
			}
			set { mat = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Physics2D.Abs(transform.lossyScale)); } }

		// OnBecameVisible/OnBecameInvisible when an enabled renderer enters or leaves Camera.main's view.
		internal static void UpdateVisibility() {
			// Only Camera.main is checked here, whereas Unity counts every camera, the editor's
			// scene view included.
			Camera cam = Camera.main;
			Bounds view = cam != null ? cam.View : new Bounds();
			foreach(GameObject g in EngineLoop.objects.ToArray()) {
				if(g.destroyed || g.IsAsset) continue;
				foreach(Renderer r in g.GetComponents<Renderer>()) {
					bool now = cam != null && r.enabled && g.activeInHierarchy && Physics2D.Overlap(r.bounds, view);
					if(now == r.visible) continue;
					r.visible = now;
					g.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds {
			get {
				if(sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(sprite.bounds.center, s), Physics2D.Abs(Vector3.Scale(sprite.bounds.size, s)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer {
		public float time = 5f;
		public float startWidth = 1f;
	}

	public class Camera : Behaviour {
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach(GameObject g in EngineLoop.objects) {
					Camera c = g.tag == "MainCamera" && g.Live ? g.GetComponent<Camera>() : null;
					if(c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		internal Bounds View { get { return new Bounds(transform.position, new Vector3(HalfWidth * 2f, orthographicSize * 2f, 0f)); } }

		/// <summary>
		/// The orthographic flag is ignored and this math is always orthographic, whereas Unity
		/// projects through the perspective frustum when the flag is false.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2f * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2f * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}
	}

	// Records triggers and plays no clip; clip events given by the host fire once it has run that long.
	public class Animator : Behaviour {
		[Serializable]
		class ClipEvent {
			public float time;
			public string message;
			public bool fired;
		}

		public float speed = 1f;
		public readonly List<string> Triggers = new List<string>();
		List<ClipEvent> events = new List<ClipEvent>();
		[NonSerialized] float elapsed;

		public void SetTrigger(string name) { Triggers.Add(name); }

		public void StopPlayback() { }

		public void AddClipEvent(float seconds, string message) {
			ClipEvent e = new ClipEvent();
			e.time = seconds;
			e.message = message;
			events.Add(e);
		}

		internal override void Tick() {
			if(!enabled) return;
			elapsed += Time.deltaTime * speed;
			foreach(ClipEvent e in events.ToArray()) {
				if(e.fired || elapsed + 1e-4f < e.time) continue;
				e.fired = true;
				SendMessage(e.message);
			}
		}
	}

	public class ParticleSystem : Component {
		public struct Particle {
			public Vector3 position;
			public Vector3 velocity;
			public float lifetime;
		}

		public float emissionRate = 10f;
		bool playing = true;
		float toEmit;
		readonly List<Particle> particles = new List<Particle>();

		public bool isPlaying { get { return playing; } }
		public int particleCount { get { return particles.Count; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }

		/// <summary>
		/// Each emitted particle starts at the transform with zero velocity and a one-second life,
		/// instead of the start settings a Unity ParticleSystem applies.
		/// </summary>
		public void Emit(int count) {
			Particle p = new Particle();
			p.position = transform.position;
			p.lifetime = 1f;
			for(int i = 0; i < count; i++) particles.Add(p);
		}

		public int GetParticles(Particle[] buffer) {
			int n = Math.Min(buffer.Length, particles.Count);
			particles.CopyTo(0, buffer, 0, n);
			return n;
		}

		public void SetParticles(Particle[] buffer, int count) {
			particles.Clear();
			for(int i = 0; i < count; i++) particles.Add(buffer[i]);
		}

		internal override void Tick() {
			float dt = Time.deltaTime;
			for(int i = particles.Count - 1; i >= 0; i--) {
				Particle p = particles[i];
				p.position += p.velocity * dt;
				p.lifetime -= dt;
				if(p.lifetime > 0f) particles[i] = p;
				else particles.RemoveAt(i);
			}
			if(!playing) return;
			toEmit += emissionRate * dt;
			Emit((int)toEmit);
			toEmit -= (int)toEmit;
		}
	}
}
