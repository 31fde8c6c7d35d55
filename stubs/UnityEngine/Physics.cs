// Stand-in for the Unity engine: plain physics. Axis-aligned box colliders, rigidbodies that
// integrate velocity under gravity and forces, triggers and contacts, and ray queries.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Force and Impulse exist in this stub; Unity's ForceMode also has Acceleration and
	/// VelocityChange.
	/// </summary>
	public enum ForceMode { Force, Impulse }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// This box follows position and scale but not rotation, so it stays axis-aligned; Unity's
		/// BoxCollider turns with its object.
		/// </summary>
		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			Vector3 h = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)) * 0.5f;
			min = c - h; max = c + h;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public RigidbodyInterpolation interpolation;
		internal Vector3 force = Vector3.zero, torque = Vector3.zero;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += f / mass; else force += f;
		}
		public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f), ForceMode.Force); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
		public void AddTorque(Vector3 t) { AddTorque(t, ForceMode.Force); }
		public void AddTorque(Vector3 t, ForceMode mode)
		{
			// This stub divides torque by mass, both for an impulse and for the force applied in
			// Step; Unity divides it by the body's inertia tensor.
			if (mode == ForceMode.Impulse) angularVelocity += t / mass; else torque += t;
		}
		public void AddRelativeTorque(Vector3 t) { AddTorque(transform.TransformDirection(t), ForceMode.Force); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode) { AddTorque(transform.TransformDirection(t), mode); }
		public void AddForceAtPosition(Vector3 f, Vector3 position) { AddForceAtPosition(f, position, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode)
		{
			AddForce(f, mode);
			AddTorque(Vector3.Cross(position - transform.position, f), mode);
		}
		/// <summary>
		/// This stub sets the rotation at once; Unity applies MoveRotation at the next physics
		/// step.
		/// </summary>
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.Scene.ToArray())
				if (go.InScene && go.activeInHierarchy) foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) list.Add(c);
			return list;
		}

		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (GameObject go in Engine.Scene.ToArray()) {
				Rigidbody rb = go.InScene && go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (rb == null) continue;
				if (!rb.isKinematic) {
					rb.velocity += ((rb.useGravity ? gravity : Vector3.zero) + rb.force / rb.mass) * dt;
					rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
					rb.angularVelocity += rb.torque / rb.mass * dt;
					rb.angularVelocity *= Mathf.Clamp01(1f - rb.angularDrag * dt);
					if (rb.angularVelocity.magnitude > 7f) rb.angularVelocity = rb.angularVelocity.normalized * 7f;
					if (rb.freezeRotation) rb.angularVelocity = Vector3.zero;
					rb.transform.position += rb.velocity * dt;
					float w = rb.angularVelocity.magnitude;
					if (w > 0f) rb.transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
				}
				rb.force = Vector3.zero; rb.torque = Vector3.zero;
			}
			Contacts();
		}

		// Overlapping colliders where one side has a rigidbody touch; triggers send their
		// messages, solid contacts push the body out and stop its motion into the surface.
		static void Contacts()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb) continue;
					if (ignored.Contains((a, b)) || ignored.Contains((b, a))) continue;
					a.Box(out Vector3 amin, out Vector3 amax);
					b.Box(out Vector3 bmin, out Vector3 bmax);
					if (amax.x < bmin.x || bmax.x < amin.x || amax.y < bmin.y || bmax.y < amin.y || amax.z < bmin.z || bmax.z < amin.z) continue;
					now.Add((a, b));
					bool first = !touching.Contains((a, b));
					if (a.isTrigger || b.isTrigger) {
						string m = first ? "OnTriggerEnter" : "OnTriggerStay";
						Deliver(a, m, b); Deliver(b, m, a);
						continue;
					}
					// Solid contacts need a body that moves by physics.
					if ((ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) { now.Remove((a, b)); continue; }
					Vector3 normal = Separate(amin, amax, bmin, bmax, out float depth);
					Vector3 point = (Vector3.Max(amin, bmin) + Vector3.Min(amax, bmax)) * 0.5f;
					Push(ra, rb, normal, depth);
					string cm = first ? "OnCollisionEnter" : "OnCollisionStay";
					Deliver(a, cm, new Collision { collider = b, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
					Deliver(b, cm, new Collision { collider = a, contacts = new[] { new ContactPoint { point = point, normal = -normal } } });
				}
			}
			foreach ((Collider a, Collider b) in touching) {
				if (now.Contains((a, b)) || !a || !b) continue;
				if (a.isTrigger || b.isTrigger) { Deliver(a, "OnTriggerExit", b); Deliver(b, "OnTriggerExit", a); }
				else { Deliver(a, "OnCollisionExit", new Collision { collider = b, contacts = new ContactPoint[0] }); Deliver(b, "OnCollisionExit", new Collision { collider = a, contacts = new ContactPoint[0] }); }
			}
			touching = now;
		}

		// Sends to the collider's object and, when it differs, to its rigidbody's object.
		static void Deliver(Collider self, string method, object arg)
		{
			if (!self) return;
			self.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}

		// The axis of least overlap, pointing from b to a.
		static Vector3 Separate(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, out float depth)
		{
			float[] push = { bmax.x - amin.x, amax.x - bmin.x, bmax.y - amin.y, amax.y - bmin.y, bmax.z - amin.z, amax.z - bmin.z };
			Vector3[] dirs = { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
			int best = 0;
			for (int i = 1; i < 6; i++) if (push[i] < push[best]) best = i;
			depth = push[best];
			return dirs[best];
		}

		static void Push(Rigidbody ra, Rigidbody rb, Vector3 normal, float depth)
		{
			bool ma = ra != null && !ra.isKinematic, mb = rb != null && !rb.isKinematic;
			if (!ma && !mb) return;
			float share = ma && mb ? 0.5f : 1f;
			if (ma) {
				ra.transform.position += normal * depth * share;
				float into = Vector3.Dot(ra.velocity, normal);
				// Only the part of the velocity that points into the surface is removed, so there
				// is no bounce or friction; Unity applies the colliders' physic materials.
				if (into < 0f) ra.velocity -= normal * into;
			}
			if (mb) {
				rb.transform.position -= normal * depth * share;
				float into = Vector3.Dot(rb.velocity, -normal);
				if (into < 0f) rb.velocity += normal * into;
			}
		}

		public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore)
		{
			if (a == null || b == null) return;
			if (ignore) ignored.Add((a, b)); else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out Vector3 min, out Vector3 max);
				if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z) continue;
				if (!Slab(origin, d, min, max, out float t, out Vector3 n) || t > best) continue;
				best = t; found = true;
				hit = new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t };
			}
			return found;
		}

		// The entry distance of a ray into a box, and the face normal there.
		static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float tEnter, out Vector3 normal)
		{
			tEnter = 0f; normal = Vector3.zero;
			float tExit = Mathf.Infinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
			Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(ds[i]) < 1e-8f) {
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				Vector3 n = -axes[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; n = axes[i]; }
				if (t1 > tEnter) { tEnter = t1; normal = n; }
				tExit = Mathf.Min(tExit, t2);
				if (tEnter > tExit) return false;
			}
			return true;
		}

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, out RaycastHit hit, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { return Linecast(start, end, out hit, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
		{
			return Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, DefaultRaycastLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out Vector3 min, out Vector3 max);
				Vector3 nearest = Vector3.Max(min, Vector3.Min(max, position));
				if ((nearest - position).sqrMagnitude <= radius * radius) list.Add(c);
			}
			return list.ToArray();
		}
	}
}
