using UnityEngine;

/// <summary>
/// Flies Bob as a kite in the x-y plane while enabled: he goes right at `speed`, and tilting the
/// device (acceleration x; 0.5 is full deflection) makes him climb or dive at up to `climbSpeed`.
/// While disabled he hangs still at his start; while canControl is false he only drifts.
/// Reports the distance flown to the kite controller.
/// </summary>
[System.Serializable]
public class SpaceshipKite2D : MonoBehaviour {

	public bool canControl = true;
	public float speed = 10f;
	public float climbSpeed = 4f;
	private float startX;

	public virtual void OnEnable() {
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		startX = transform.position.x;
	}

	public virtual void OnDisable() {
		rigidbody.isKinematic = true;
	}

	public virtual void FixedUpdate() {
		if (!canControl) return;
		float steer = Mathf.Clamp(Input.acceleration.x * 2f, -1f, 1f);
		// The kite's lift carries his weight; the tilt sets how fast he climbs.
		rigidbody.velocity = new Vector3(speed, steer * climbSpeed, 0f);
		rigidbody.AddForce(-Physics.gravity, ForceMode.Acceleration);
		GameControllerKite.GetInstance().UpdateBobsTravelledDistance(Mathf.Round(transform.position.x - startX));
	}
}
