// Stand-in for Unity's physics queries, cameras and legacy animation (Unity itself is not available here). Colliders
// are axis-aligned boxes or spheres around their transforms; ScreenPointToRay is a perspective projection; animation
// clips only keep time. Written from the game's callers.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public class Collider : Component {
		public bool isTrigger, enabled = true;
		internal virtual Vector3 Extents() { return Vector3.zero; }
		internal virtual Vector3 Center() { return transform.position; }
		internal Vector3 Min() { return Center() - Extents(); }
		internal Vector3 Max() { return Center() + Extents(); }

		public Vector3 ClosestPointOnBounds(Vector3 position) {
			Vector3 min = Min(), max = Max();
			return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
		}
		internal virtual bool Overlaps(Collider other) {
			if (other is SphereCollider) return other.Overlaps(this);
			Vector3 a = Min(), b = Max(), c = other.Min(), d = other.Max();
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			Vector3 min = Min(), max = Max(), o0 = ray.origin;
			if (o0.x > min.x && o0.x < max.x && o0.y > min.y && o0.y < max.y && o0.z > min.z && o0.z < max.z) return false;
			float near = 0, far = distance;
			for (int axis = 0; axis < 3; axis++) {
				float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
				float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
				float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far || far <= 0) return false;
			}
			hitInfo = new RaycastHit { collider = this, distance = near, point = ray.GetPoint(near) };
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center() { return transform.TransformPoint(center); }
		internal override Vector3 Extents() {
			Vector3 s = transform.lossyScale;
			return new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 Center() { return transform.TransformPoint(center); }
		internal float Radius() { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
		internal override Vector3 Extents() { float r = Radius(); return new Vector3(r, r, r); }
		internal override bool Overlaps(Collider other) {
			if (other is SphereCollider) return Vector3.Distance(Center(), other.Center()) <= Radius() + ((SphereCollider)other).Radius();
			return Vector3.Distance(other.ClosestPointOnBounds(Center()), Center()) <= Radius();
		}
		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			Vector3 m = ray.origin - Center();
			float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - Radius() * Radius();
			if (c <= 0 || b > 0) return false;
			float disc = b * b - c;
			if (disc < 0) return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t > distance) return false;
			hitInfo = new RaycastHit { collider = this, distance = t, point = ray.GetPoint(t) };
			return true;
		}
	}

	public static class Physics {
		static List<RaycastHit> Hits(Ray ray, float distance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			RaycastHit hit;
			foreach (Collider c in Host.FindAll<Collider>()) if (c.enabled && c.Raycast(ray, out hit, distance)) hits.Add(hit);
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			List<RaycastHit> hits = Hits(ray, distance);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			return Raycast(new Ray(origin, direction), out hitInfo, distance);
		}
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Hits(ray, distance).ToArray(); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(new Ray(origin, direction), Mathf.Infinity); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			List<RaycastHit> hits = Hits(new Ray(start, end - start), Vector3.Distance(start, end)).FindAll(h => (layerMask & 1 << h.collider.gameObject.layer) != 0);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Host.FindAll<Collider>().FindAll(c => c.enabled && Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius).ToArray();
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public static Camera main {
			get {
				foreach (Camera c in Host.FindAll<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 position) {
			float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, y = (position.y / Screen.height * 2 - 1) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3((v.x / v.z / (tan * Screen.width / Screen.height) + 1) * Screen.width / 2, (v.y / v.z / tan + 1) * Screen.height / 2, v.z);
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState {
		public string name;
		public float length = 1, speed = 1, time;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		List<string> queue = new List<string>();

		/// <summary>
		/// An unknown name creates and stores a new state with length 1, whereas Unity returns null
		/// for a clip it does not have.
		/// </summary>
		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public void AddClip(string name, float length) { this[name].length = length; }
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { return this[name].enabled; }
		/// <summary>
		/// This always returns true and plays even a clip that was never added, whereas Unity
		/// returns false when there is no such clip.
		/// </summary>
		public bool Play(string animation) {
			Stop();
			AnimationState s = this[animation];
			s.enabled = true; s.time = s.speed < 0 ? s.length : 0;
			return true;
		}
		public AnimationState PlayQueued(string animation, QueueMode queue) {
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation); else this.queue.Add(animation);
			return this[animation];
		}
		public void Stop() { queue.Clear(); foreach (AnimationState s in states.Values) s.enabled = false; }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

		internal void Advance(float delta) {
			foreach (AnimationState s in states.Values)
				if (s.enabled) {
					s.time += delta * s.speed;
					// A clip always stops at its end here, because a state has no wrap mode,
					// whereas Unity keeps looping a clip whose wrap mode is Loop.
					if (s.time >= s.length || s.time < 0) s.enabled = false;
				}
			if (!isPlaying && queue.Count > 0) {
				AnimationState next = this[queue[0]];
				queue.RemoveAt(0);
				next.enabled = true; next.time = 0;
			}
		}
		internal override void AfterClone() {
			base.AfterClone();
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in states.Values) copy[s.name] = new AnimationState { name = s.name, length = s.length, speed = s.speed };
			states = copy;
			queue = new List<string>();
		}
	}
}
