// Headless stand-in of the engine: joints, which hold their data; fixed, spring and locking joints act simply.
namespace UnityEngine
{
	public enum ConfigurableJointMotion { Locked, Free }

	public class Joint : Component
	{
		Rigidbody body;
		internal Vector3 held, heldLocal;
		internal bool bound;
		public Vector3 anchor;
		public Rigidbody connectedBody { get { return body; } set { body = value; bound = false; } }

		internal override void OnCloned() { bound = false; }
		// A joint lives on a body: adding one adds the body too.
		internal override void Activate() { if (!go.GetComponent<Rigidbody>()) go.AddComponent<Rigidbody>(); }
		internal Rigidbody own { get { return go.GetComponent<Rigidbody>(); } }
	}

	public class FixedJoint : Joint { }

	public class SpringJoint : Joint
	{
		public float spring = 10f, damper = 0.2f, minDistance, maxDistance;
	}

	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
		public bool configuredInWorldSpace;
	}
}
