// Stand-in of the outside vehicle script: a throttle and a brake that drive the vehicle's rigidbody, set by the arrow keys when the player may drive.
using UnityEngine;

public class CarController : MonoBehaviour
{
	/// <summary>Throttle and brake, held for a frame: whoever drives sets them each frame, and each physics step uses them up.</summary>
	public bool accelKey, brakeKey;
	public bool allowPlayerKeyControl;
	/// <summary>The push of the throttle and the slowing of the brake, in m/s².</summary>
	public float acceleration = 12f, braking = 15f;

	public void Update()
	{
		if (!allowPlayerKeyControl) return;
		accelKey = Input.GetKey(KeyCode.UpArrow);
		brakeKey = Input.GetKey(KeyCode.DownArrow);
	}

	public void FixedUpdate()
	{
		Rigidbody body = rigidbody;
		if (accelKey) body.AddForce(transform.forward * acceleration, ForceMode.Acceleration);
		Vector3 v = body.velocity;
		if (brakeKey && v.sqrMagnitude > 0f) body.AddForce(-v.normalized * Mathf.Min(braking, v.magnitude / Time.fixedDeltaTime), ForceMode.Acceleration);
		accelKey = brakeKey = false;
	}
}
