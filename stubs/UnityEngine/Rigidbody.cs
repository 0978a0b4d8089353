// Headless stand-in of the engine: a body that the plain physics step moves.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	/// <summary>
	/// With one member valued 0, a new body reports Continuous; Unity's enum starts with Discrete,
	/// its default.
	/// </summary>
	public enum CollisionDetectionMode { Continuous }

	public class Rigidbody : Component
	{
		internal Vector3 v, w, accel, angAccel;
		internal bool asleep;
		bool kinematic;
		public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public bool useGravity = true, freezeRotation, detectCollisions = true;
		public CollisionDetectionMode collisionDetectionMode;
		/// <summary>
		/// Stays zero unless set, unlike Unity, which derives it from the body's colliders.
		/// </summary>
		public Vector3 centerOfMass;

		internal override void OnCloned() { accel = angAccel = Vector3.zero; }

		// A kinematic body keeps no velocity of its own, as in the engine.
		public Vector3 velocity { get { return v; } set { if (kinematic) return; v = value; asleep = false; } }
		public bool isKinematic
		{
			get { return kinematic; }
			set { if (value && !kinematic) v = w = Vector3.zero; if (!value && kinematic) asleep = false; kinematic = value; }
		}
		internal bool Dynamic { get { return !kinematic; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		/// <summary>
		/// Sets the position at once; Unity moves the body there during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; asleep = false; }

		public void Sleep() { asleep = true; v = w = accel = angAccel = Vector3.zero; }
		public void WakeUp() { asleep = false; }

		float InvMass { get { return 1f / Mathf.Max(mass, 1e-7f); } }
		// A plain scalar inertia: that of a cube as big as the body's colliders.
		float InvInertia
		{
			get
			{
				Vector3 s = Vector3.one;
				bool any = false;
				foreach (Collider c in go.GetComponentsInChildren<Collider>())
					if (c.attachedRigidbody == this) { Bounds b = c.bounds; if (!any) { s = b.size; any = true; } else s = Vector3.Max(s, b.size); }
				return 18f / Mathf.Max(mass * s.sqrMagnitude, 1e-7f);
			}
		}

		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
		{
			if (kinematic) return;
			asleep = false;
			switch (mode)
			{
				case ForceMode.Force: accel += f * InvMass; break;
				case ForceMode.Acceleration: accel += f; break;
				case ForceMode.Impulse: v += f * InvMass; break;
				default: v += f; break;
			}
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

		public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
		{
			if (kinematic) return;
			asleep = false;
			switch (mode)
			{
				case ForceMode.Force: angAccel += t * InvInertia; break;
				case ForceMode.Acceleration: angAccel += t; break;
				case ForceMode.Impulse: w += t * InvInertia; break;
				default: w += t; break;
			}
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }

		// A radius of 0 reaches everywhere with the full force; otherwise the force falls off linearly.
		public void AddExplosionForce(float force, Vector3 at, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			Vector3 c = worldCenterOfMass;
			float d = Vector3.Distance(c, at);
			if (radius > 0f && d > radius) return;
			Vector3 dir = c - (at - Vector3.up * upwardsModifier);
			dir = dir.sqrMagnitude > 1e-12f ? dir.normalized : Vector3.up;
			AddForce(dir * (force * (radius > 0f ? 1f - d / radius : 1f)), mode);
		}
	}
}
