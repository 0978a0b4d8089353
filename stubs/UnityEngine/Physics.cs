// Headless stand-in of the engine: the plain physics step with its contact messages, and the ray and sphere queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider col;
		public Vector3 point, normal;
		public float distance;
		public Vector2 textureCoord;
		public Collider collider { get { return col; } }
		public Rigidbody rigidbody { get { return col != null ? col.attachedRigidbody : null; } }
		public Transform transform { get { Rigidbody r = rigidbody; return r != null ? r.transform : col != null ? col.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		public static float bounceThreshold = 2f;
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static Dictionary<(int, int), Touch> touching = new Dictionary<(int, int), Touch>();

		sealed class Touch { public Collider a, b; public bool trigger; public Vector3 rel, point, normal; }
		sealed class Entry { public Collider c; public Rigidbody rb; public Bounds box; public Vector3 lo, hi; public bool mover; }

		internal static void ResetState()
		{
			gravity = new Vector3(0f, -9.81f, 0f); bounceThreshold = 2f;
			ignored.Clear(); touching.Clear();
		}

		static (int, int) Key(Object a, Object b) { return a.id < b.id ? (a.id, b.id) : (b.id, a.id); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			if (!a || !b) return;
			if (ignore) ignored.Add(Key(a, b)); else ignored.Remove(Key(a, b));
		}
		static bool Ignored(Collider a, Collider b) { return ignored.Contains(Key(a, b)); }
		static bool InMask(Collider c, int mask) { return (mask >> (c.gameObject.layer & 31) & 1) != 0; }

		static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject g in GameObject.all)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components) if (c is Collider col && !col.destroyed && col.enabled) list.Add(col);
			return list;
		}

		// The distance at which a ray enters a box and the axis of the face it enters by; a ray starting inside misses.
		static bool Slab(Bounds b, Ray r, float max, out float t, out int axis)
		{
			Vector3 o = r.origin, d = r.direction, lo = b.min, hi = b.max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			t = 0f; axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			t = tmin;
			return axis >= 0 && tmin >= 0f && tmin <= max;
		}

		// A hit on a collider's box; textureCoord runs 0..1 over the face that was hit.
		internal static bool Hit(Collider c, Ray r, float max, out RaycastHit h)
		{
			h = default(RaycastHit);
			// Only the collider's bounding box is tested here, whereas Unity hits the collider's
			// own shape, such as a sphere, capsule or mesh.
			Bounds b = c.bounds;
			if (!Slab(b, r, max, out float t, out int k)) return false;
			Vector3 n = Vector3.zero, p = r.GetPoint(t), lo = b.min, s = b.size;
			n[k] = r.direction[k] > 0f ? -1f : 1f;
			int u = k == 0 ? 2 : 0, v = k == 1 ? 2 : 1;
			h.col = c; h.point = p; h.normal = n; h.distance = t;
			// Unity takes textureCoord from mesh UVs and gives it only for mesh colliders.
			h.textureCoord = new Vector2(s[u] > 0f ? Mathf.Clamp01((p[u] - lo[u]) / s[u]) : 0f, s[v] > 0f ? Mathf.Clamp01((p[v] - lo[v]) / s[v]) : 0f);
			return true;
		}

		static List<RaycastHit> Cast(Ray r, float max, int mask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
				if (InMask(c, mask) && Hit(c, r, max, out RaycastHit h)) hits.Add(h);
			return hits.OrderBy(h => h.distance).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> hits = Cast(ray, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out RaycastHit h, distance, layerMask); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
		{
			// The sphere is measured against each collider's bounding box rather than its real
			// shape, so more colliders can count than in Unity.
			return Colliders().Where(c => InMask(c, layerMask) && c.bounds.SqrDistance(position) <= radius * radius).ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) { return OverlapSphere(position, radius, layerMask).Length > 0; }

		// What a CharacterController stops against: the boxes of the solid colliders of other objects.
		internal static List<Bounds> Solids(CharacterController cc)
		{
			return Colliders().Where(c => c.gameObject != cc.gameObject && !c.isTrigger && !Ignored(cc, c)).Select(c => c.bounds).ToList();
		}
		internal static bool OverlapOthers(Bounds a, Bounds b, int k)
		{
			for (int i = 0; i < 3; i++) if (i != k && (a.min[i] >= b.max[i] || a.max[i] <= b.min[i])) return false;
			return true;
		}
		const float Eps = 1e-3f;
		static bool Touching(Entry a, Entry b)
		{
			return a.lo.x <= b.hi.x + Eps && a.hi.x >= b.lo.x - Eps && a.lo.y <= b.hi.y + Eps && a.hi.y >= b.lo.y - Eps && a.lo.z <= b.hi.z + Eps && a.hi.z >= b.lo.z - Eps;
		}

		// One fixed step: springs, integration, contacts pushed apart, fixed and locking joints, then the messages.
		internal static void Simulate(float dt)
		{
			var bodies = new List<Rigidbody>();
			var joints = new List<Joint>();
			var entries = new List<Entry>();
			foreach (GameObject g in GameObject.all.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					if (c.destroyed) continue;
					if (c is Rigidbody rb) bodies.Add(rb);
					else if (c is Joint j) joints.Add(j);
					else if (c is Collider col && col.enabled) entries.Add(new Entry { c = col });
				}
			}
			if (bodies.Count == 0 && touching.Count == 0 && !entries.Any(e => e.c is CharacterController)) return;

			var linked = new HashSet<(int, int)>();
			foreach (Joint j in joints)
			{
				Rigidbody a = j.own, b = j.connectedBody;
				if (a && (j is FixedJoint || j is ConfigurableJoint)) Hold(j, a, b);
				if (!a || !b) continue;
				linked.Add(Key(a, b));
				if (j is SpringJoint s) Spring(s, a, b);
			}

			var moves = new List<(Rigidbody rb, Vector3 p, Quaternion q, int depth)>();
			foreach (Rigidbody rb in bodies)
			{
				if (rb.isKinematic || rb.asleep) { rb.accel = rb.angAccel = Vector3.zero; continue; }
				rb.v = (rb.v + (rb.accel + (rb.useGravity ? gravity : Vector3.zero)) * dt) / (1f + rb.drag * dt);
				Quaternion q = rb.transform.rotation;
				if (rb.freezeRotation) rb.w = Vector3.zero;
				else
				{
					rb.w = (rb.w + rb.angAccel * dt) / (1f + rb.angularDrag * dt);
					if (rb.w.magnitude > rb.maxAngularVelocity) rb.w = rb.w.normalized * rb.maxAngularVelocity;
					float angle = rb.w.magnitude * dt * Mathf.Rad2Deg;
					if (angle > 0f) q = Quaternion.AngleAxis(angle, rb.w) * q;
				}
				rb.accel = rb.angAccel = Vector3.zero;
				int depth = 0;
				for (Transform t = rb.transform.parent; t != null; t = t.parent) depth++;
				moves.Add((rb, rb.transform.position + rb.v * dt, q, depth));
			}
			foreach (var m in moves.OrderBy(m => m.depth)) { m.rb.transform.position = m.p; m.rb.transform.rotation = m.q; }

			var bodyOf = new Dictionary<Transform, Rigidbody>();
			foreach (Rigidbody rb in bodies) bodyOf[rb.transform] = rb;
			var carried = new Dictionary<Rigidbody, List<Entry>>();
			foreach (Entry e in entries)
			{
				e.rb = e.c.attachedRigidbody; e.mover = e.rb != null || e.c is CharacterController; e.box = e.c.Box();
				for (Transform t = e.c.transform; t != null; t = t.parent)
					if (bodyOf.TryGetValue(t, out Rigidbody r)) { if (!carried.TryGetValue(r, out var l)) carried[r] = l = new List<Entry>(); l.Add(e); }
			}
			var now = new Dictionary<(int, int), Touch>();
			var solid = new List<(Entry, Entry, Touch)>();
			foreach (var m in moves) Sweep(m.rb, m.rb.v * dt, entries, carried, linked, now);
			// A sweep along x: only boxes whose x ranges meet are tested.
			var order = entries.Where(e => !e.rb || e.rb.detectCollisions).OrderBy(e => e.box.min.x).ToList();
			foreach (Entry e in order) { e.lo = e.box.min; e.hi = e.box.max; }
			for (int i = 0; i < order.Count; i++)
			{
				Entry A = order[i];
				for (int k = i + 1; k < order.Count && order[k].lo.x <= A.hi.x + Eps; k++)
				{
					Entry B = order[k];
					if (!A.mover && !B.mover) continue;
					if (A.rb && B.rb && (A.rb == B.rb || linked.Contains(Key(A.rb, B.rb)))) continue;
					if (!Touching(A, B) || Ignored(A.c, B.c)) continue;
					bool trigger = A.c.isTrigger || B.c.isTrigger;
					if (!trigger && !(A.rb && A.rb.Dynamic) && !(B.rb && B.rb.Dynamic)) continue;
					var t = new Touch { a = A.c, b = B.c, trigger = trigger, rel = Vel(B) - Vel(A) };
					t.point = (Vector3.Max(A.lo, B.lo) + Vector3.Min(A.hi, B.hi)) * 0.5f;
					if (!trigger) solid.Add((A, B, t));
					now[Key(A.c, B.c)] = t;
				}
			}
			// A few passes over the solid contacts, lowest first, so that stacked bodies settle.
			solid = solid.OrderBy(p => Mathf.Min(p.Item1.box.min.y, p.Item2.box.min.y)).ToList();
			for (int pass = 0; pass < 4; pass++)
				foreach (var (A, B, t) in solid)
				{
					Vector3 n = Resolve(A, B, dt, carried);
					if (pass == 0) t.normal = n;
				}

			foreach (Joint j in joints)
			{
				Rigidbody a = j.own;
				if (!a || !j.bound) continue;
				if (j is FixedJoint) Fix(j, a, j.connectedBody);
				else if (j is ConfigurableJoint cj) Lock(cj, a);
			}

			var prev = touching;
			touching = now;
			foreach (var kv in now)
			{
				if (prev.TryGetValue(kv.Key, out Touch o))
				{
					if (o.trigger == kv.Value.trigger) { Notify(kv.Value, "Stay"); continue; }
					Notify(o, "Exit");
				}
				Notify(kv.Value, "Enter");
			}
			foreach (var kv in prev)
				if (!now.ContainsKey(kv.Key) && kv.Value.a.Live && kv.Value.b.Live) Notify(kv.Value, "Exit");
		}

		// A body that moves far for its size is swept from where it was: it stops at the first solid box on its
		// way, and touches the triggers that it passes before that. Boxes that it only touches do not stop it.
		static void Sweep(Rigidbody rb, Vector3 d, List<Entry> entries, Dictionary<Rigidbody, List<Entry>> carried, HashSet<(int, int)> linked, Dictionary<(int, int), Touch> now)
		{
			float len = d.magnitude;
			// Fast bodies are always swept here; Unity sweeps only bodies set to a continuous
			// collision detection mode, so a discrete one there can pass through thin colliders.
			if (len < 0.02f || !rb.detectCollisions || !carried.TryGetValue(rb, out List<Entry> all)) return;
			List<Entry> own = all.Where(e => e.rb == rb).ToList();
			if (own.Count == 0) return;
			Bounds body = own[0].box;
			foreach (Entry e in own) body.Encapsulate(e.box);
			Vector3 size = body.size;
			if (len < 0.5f * Mathf.Min(size.x, Mathf.Min(size.y, size.z))) return;
			var ray = new Ray(body.center - d, d);
			float stop = len;
			var passed = new List<(Entry, float)>();
			foreach (Entry e in entries)
			{
				if (e.rb && (e.rb == rb || !e.rb.detectCollisions || linked.Contains(Key(e.rb, rb)))) continue;
				if (own.Any(o => Ignored(o.c, e.c)) || !Slab(new Bounds(e.box.center, e.box.size + size - Vector3.one * 0.01f), ray, len, out float t, out int k)) continue;
				if (e.c.isTrigger || own.All(o => o.c.isTrigger)) passed.Add((e, t));
				else stop = Mathf.Min(stop, t);
			}
			foreach (var (e, t) in passed)
				if (t <= stop) now[Key(own[0].c, e.c)] = new Touch { a = own[0].c, b = e.c, trigger = true, rel = Vel(e) - rb.v, point = ray.GetPoint(t) };
			if (stop < len) Shift(rb, d * ((stop - len) / len), carried);
		}

		static Vector3 Vel(Entry e) { return e.rb ? e.rb.v : e.c is CharacterController cc ? cc.velocity : Vector3.zero; }
		static float Bounce(Collider c) { return c.sharedMaterial ? c.sharedMaterial.bounciness : 0f; }
		static float Friction(Collider c) { return c.sharedMaterial ? c.sharedMaterial.dynamicFriction : 0.6f; }
		// Of the two materials' rules the higher-ranked one combines the frictions: average, minimum, multiply, maximum.
		static float Friction(Collider a, Collider b)
		{
			PhysicMaterialCombine ca = a.sharedMaterial ? a.sharedMaterial.frictionCombine : 0, cb = b.sharedMaterial ? b.sharedMaterial.frictionCombine : 0;
			int[] rank = { 0, 2, 1, 3 };
			PhysicMaterialCombine m = rank[(int)ca] >= rank[(int)cb] ? ca : cb;
			float fa = Friction(a), fb = Friction(b);
			return m == PhysicMaterialCombine.Minimum ? Mathf.Min(fa, fb) : m == PhysicMaterialCombine.Multiply ? fa * fb : m == PhysicMaterialCombine.Maximum ? Mathf.Max(fa, fb) : (fa + fb) * 0.5f;
		}

		// Pushes A and B apart along the axis that their motion most likely crossed this step, and stops
		// or bounces their approach on it, with friction across it. Returns the normal from B to A.
		static Vector3 Resolve(Entry A, Entry B, float dt, Dictionary<Rigidbody, List<Entry>> carried)
		{
			Rigidbody ra = A.rb, rb = B.rb;
			float ia = ra && ra.Dynamic ? 1f / Mathf.Max(ra.mass, 1e-7f) : 0f, ib = rb && rb.Dynamic ? 1f / Mathf.Max(rb.mass, 1e-7f) : 0f;
			// Contacts here are between axis-aligned boxes and are resolved along a single world
			// axis, so rotated or sloped colliders push out along x, y or z, unlike Unity's
			// contacts on the real shapes.
			Vector3 rv = Vel(A) - Vel(B), aMin = A.box.min, aMax = A.box.max, bMin = B.box.min, bMax = B.box.max;
			int axis = 0;
			float best = float.MaxValue, push = 0f, side = 1f;
			bool penetrating = true;
			for (int i = 0; i < 3; i++)
			{
				float up = bMax[i] - aMin[i], down = aMax[i] - bMin[i], r = rv[i], d, s;
				if (up <= 0f || down <= 0f) penetrating = false;
				if (r < 0f && up <= -r * dt + 1e-4f) { d = up; s = 1f; }
				else if (r > 0f && down <= r * dt + 1e-4f) { d = down; s = -1f; }
				else if (up < down) { d = up; s = 1f; }
				else { d = down; s = -1f; }
				float score = d / (Mathf.Abs(r) + 0.5f);
				if (score < best) { best = score; axis = i; push = d; side = s; }
			}
			Vector3 n = Vector3.zero;
			n[axis] = side;
			bool moving = (ra && !ra.asleep) || (rb && !rb.asleep) || A.c is CharacterController || B.c is CharacterController;
			if (!moving || ia + ib == 0f) return n;
			if (penetrating)
			{
				// Of two free bodies stacked along gravity, the upper one moves, which keeps stacks up.
				float wa = ia / (ia + ib);
				if (ia > 0f && ib > 0f && axis == 1 && gravity.y != 0f) wa = side * gravity.y < 0f ? 1f : 0f;
				if (wa > 0f) { Shift(ra, n * (push * wa), carried); ra.asleep = false; }
				if (wa < 1f) { Shift(rb, -n * (push * (1f - wa)), carried); rb.asleep = false; }
			}
			float vn = Vector3.Dot(rv, n);
			if (vn >= 0f) return n;
			// Bounciness is always averaged here; Unity combines it by the materials'
			// bounceCombine setting.
			float e = -vn > bounceThreshold ? (Bounce(A.c) + Bounce(B.c)) * 0.5f : 0f;
			float jn = -(1f + e) * vn / (ia + ib);
			Vector3 vt = rv - n * vn;
			float vtm = vt.magnitude, jt = 0f;
			// A sphere rolls along what it touches, so it loses no speed to sliding friction.
			if (vtm > 1e-6f && !(A.c is SphereCollider) && !(B.c is SphereCollider)) { jt = Mathf.Min(vtm / (ia + ib), Friction(A.c, B.c) * jn); vt /= vtm; }
			// Contact also slows spinning, so that a body comes to rest on what it lies on.
			float spin = 1f - Mathf.Min(1f, 5f * dt);
			if (ia > 0f) { ra.v += (n * jn - vt * jt) * ia; ra.w *= spin; ra.asleep = false; }
			if (ib > 0f) { rb.v -= (n * jn - vt * jt) * ib; rb.w *= spin; rb.asleep = false; }
			return n;
		}

		static void Shift(Rigidbody rb, Vector3 d, Dictionary<Rigidbody, List<Entry>> carried)
		{
			rb.transform.position += d;
			if (carried.TryGetValue(rb, out List<Entry> l)) foreach (Entry e in l) e.box.center += d;
		}

		static void Spring(SpringJoint j, Rigidbody a, Rigidbody b)
		{
			Vector3 pa = j.transform.TransformPoint(j.anchor);
			if (!j.bound) { j.heldLocal = b.transform.InverseTransformPoint(pa); j.bound = true; }
			Vector3 d = pa - b.transform.TransformPoint(j.heldLocal);
			float len = d.magnitude, stretch = len > j.maxDistance ? len - j.maxDistance : len < j.minDistance ? len - j.minDistance : 0f;
			if (stretch == 0f || len < 1e-6f) return;
			Vector3 n = d / len, f = n * (j.spring * stretch - j.damper * Vector3.Dot(b.v - a.v, n));
			if (b.Dynamic) b.AddForce(f);
			if (a.Dynamic) a.AddForce(-f);
		}

		// Fixed and locking joints keep what they held while their bodies were not moving freely.
		static void Hold(Joint j, Rigidbody a, Rigidbody b)
		{
			bool moving = (a.Dynamic && !a.asleep) || (j is FixedJoint && b && b.Dynamic && !b.asleep);
			if (j.bound && moving) return;
			j.held = b && j is FixedJoint ? b.transform.position - a.transform.position : a.transform.position;
			j.bound = true;
		}

		// Keeps the offset between the two bodies, or the body's place when there is no connected body.
		static void Fix(Joint j, Rigidbody a, Rigidbody b)
		{
			// Only positions are held here and rotation stays free, whereas a Unity fixed joint
			// also holds the bodies' relative rotation.
			bool da = a.Dynamic && !a.asleep, db = b && b.Dynamic && !b.asleep;
			if (!da && !db) return;
			if (!b) { a.transform.position = j.held; a.v = Vector3.zero; return; }
			Vector3 pa = a.transform.position, pb = b.transform.position, ta = pa, tb = pb, v;
			if (!db) { ta = pb - j.held; v = b.v; }
			else if (!da) { tb = pa + j.held; v = a.v; }
			else
			{
				float ma = a.mass, mb = b.mass, sum = Mathf.Max(ma + mb, 1e-7f);
				Vector3 err = pb - pa - j.held;
				ta = pa + err * (mb / sum); tb = pb - err * (ma / sum);
				v = (a.v * ma + b.v * mb) / sum;
			}
			if (a.transform.IsChildOf(b.transform)) { b.transform.position = tb; a.transform.position = ta; }
			else { a.transform.position = ta; b.transform.position = tb; }
			if (da) a.v = v;
			if (db) b.v = v;
		}

		static void Lock(ConfigurableJoint j, Rigidbody a)
		{
			// The locks act along world axes at the place first held, and connectedBody and
			// configuredInWorldSpace are not read; Unity locks along the joint's own axes relative
			// to its connected body.
			if (!a.Dynamic) return;
			Vector3 p = a.transform.position;
			ConfigurableJointMotion[] lin = { j.xMotion, j.yMotion, j.zMotion }, ang = { j.angularXMotion, j.angularYMotion, j.angularZMotion };
			for (int i = 0; i < 3; i++)
			{
				if (lin[i] == ConfigurableJointMotion.Locked) { p[i] = j.held[i]; a.v[i] = 0f; }
				// A locked rotation axis only loses its spin here, while Unity holds the angle
				// itself.
				if (ang[i] == ConfigurableJointMotion.Locked) a.w[i] = 0f;
			}
			a.transform.position = p;
		}

		static void Notify(Touch t, string phase)
		{
			if (t.trigger)
			{
				Engine.Send(Targets(t.a), "OnTrigger" + phase, t.b, true, SendMessageOptions.DontRequireReceiver);
				Engine.Send(Targets(t.b), "OnTrigger" + phase, t.a, true, SendMessageOptions.DontRequireReceiver);
				return;
			}
			bool exit = phase == "Exit";
			Engine.Send(Targets(t.a), "OnCollision" + phase, Make(t.a, t.b, t.rel, t.point, t.normal, exit), true, SendMessageOptions.DontRequireReceiver);
			Engine.Send(Targets(t.b), "OnCollision" + phase, Make(t.b, t.a, -t.rel, t.point, -t.normal, exit), true, SendMessageOptions.DontRequireReceiver);
		}
		static Collision Make(Collider me, Collider other, Vector3 rel, Vector3 p, Vector3 n, bool exit)
		{
			var contact = new ContactPoint { point = p, normal = n, thisCollider = me, otherCollider = other };
			return new Collision { collider = other, rigidbody = other.attachedRigidbody, relativeVelocity = rel, contacts = exit ? new ContactPoint[0] : new[] { contact } };
		}
		// A message goes to the collider's object and to its body's object when the body is a parent.
		static List<GameObject> Targets(Collider c)
		{
			var list = new List<GameObject> { c.gameObject };
			Rigidbody r = c.attachedRigidbody;
			if (r && r.gameObject != c.gameObject) list.Add(r.gameObject);
			return list;
		}
	}
}
