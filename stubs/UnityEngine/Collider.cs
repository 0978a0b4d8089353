// Headless stand-in of the engine: colliders, each a world axis-aligned box to the plain physics.

namespace UnityEngine
{
	public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

	public class PhysicMaterial : Object
	{
		public float bounciness, dynamicFriction = 0.6f, staticFriction = 0.6f;
		public PhysicMaterialCombine frictionCombine;
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial sharedMaterial;
		/// <summary>
		/// Unity's getter copies a shared material into an instance for this collider alone. This
		/// stub returns the shared one itself, so edits reach every collider sharing it, and it
		/// creates a material only when none is set.
		/// </summary>
		public PhysicMaterial material { get { return sharedMaterial ?? (sharedMaterial = new PhysicMaterial()); } set { sharedMaterial = value; } }
		public Rigidbody attachedRigidbody { get { return (Rigidbody)go.GetComponentInParent(typeof(Rigidbody)); } }
		public Bounds bounds { get { return Box(); } }
		internal virtual Bounds Box() { return Transformed(Vector3.zero, Vector3.one); }
		internal bool Live { get { return !destroyed && enabled && go != null && go.activeInHierarchy; } }

		// The world box around a local box given by its center and size.
		internal Bounds Transformed(Vector3 center, Vector3 size)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			Vector3 h = size * 0.5f;
			Vector3 ax = m.MultiplyVector(new Vector3(h.x, 0f, 0f)), ay = m.MultiplyVector(new Vector3(0f, h.y, 0f)), az = m.MultiplyVector(new Vector3(0f, 0f, h.z));
			Vector3 e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			return new Bounds(m.MultiplyPoint3x4(center), e * 2f);
		}
		internal float MaxScale { get { Vector3 s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }

		public Vector3 ClosestPointOnBounds(Vector3 p) { return bounds.ClosestPoint(p); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Physics.Hit(this, ray, maxDistance, out hitInfo); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds Box() { return Transformed(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds Box() { float r = radius * MaxScale; return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Bounds Box()
		{
			Vector3 s = Vector3.one * (2f * radius);
			s[direction] = Mathf.Max(height, 2f * radius);
			return Transformed(center, s);
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
		// The mesh's own bounds when the MeshFilter holds a mesh that tells them, else a unit cube.
		internal override Bounds Box()
		{
			// Unity's MeshCollider uses its own sharedMesh. This stub has no such field: it reads
			// the bounds of the MeshFilter's mesh, and convex changes nothing.
			Component f = go.GetComponent("MeshFilter");
			object mesh = f?.GetType().GetProperty("sharedMesh")?.GetValue(f);
			object b = mesh?.GetType().GetProperty("bounds")?.GetValue(mesh);
			return b is Bounds mb ? Transformed(mb.center, mb.size) : base.Box();
		}
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	// An upright capsule moved only by Move and SimpleMove, which stop it against solid colliders.
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		float fall;

		internal override Bounds Box()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
			return new Bounds(transform.TransformPoint(center), new Vector3(2f * r, Mathf.Max(height * Mathf.Abs(s.y), 2f * r), 2f * r));
		}

		/// <summary>
		/// Unlike Unity's capsule sweep, this moves a box along x, then z, then y, and stops only
		/// at solid boxes. slopeLimit and stepOffset have no effect, so it never climbs steps or
		/// slides along slopes.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			const float skin = 0.001f;
			Bounds b = Box();
			var solids = Physics.Solids(this);
			Vector3 done = Vector3.zero;
			CollisionFlags flags = CollisionFlags.None;
			foreach (int k in new[] { 0, 2, 1 })
			{
				float m = motion[k];
				if (m == 0f) continue;
				Bounds cur = new Bounds(b.center + done, b.size);
				bool hit = false;
				foreach (Bounds s in solids)
				{
					if (!Physics.OverlapOthers(cur, s, k)) continue;
					if (m > 0f && s.min[k] >= cur.max[k] - 2f * skin && s.min[k] < cur.max[k] + m) { m = Mathf.Min(m, Mathf.Max(0f, s.min[k] - cur.max[k] - skin)); hit = true; }
					else if (m < 0f && s.max[k] <= cur.min[k] + 2f * skin && s.max[k] > cur.min[k] + m) { m = Mathf.Max(m, Mathf.Min(0f, s.max[k] - cur.min[k] + skin)); hit = true; }
				}
				done[k] = m;
				if (hit) flags |= k != 1 ? CollisionFlags.Sides : motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Above;
			}
			transform.position += done;
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0f ? done / Time.deltaTime : Vector3.zero;
			return flags;
		}

		// Moves at the given speed along the ground, falling under gravity; the speed's y is ignored.
		public bool SimpleMove(Vector3 speed)
		{
			if (isGrounded) fall = 0f;
			fall += Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}
}
