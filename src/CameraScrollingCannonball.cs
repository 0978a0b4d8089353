using UnityEngine;

/// <summary>
/// The shot camera: follows its target (the projectile, then the ragdoll's spine) from `distance`
/// along z, easing toward it with `springiness`. The scene's camera looks along -z, so the
/// distances are negative; a null target leaves the camera where it is.
/// </summary>
[System.Serializable]
public class CameraScrollingCannonball : MonoBehaviour {

	public Transform target;
	public float distance = -12f;
	public float springiness = 4f;

	public virtual void SetTarget(Transform newTarget) {
		target = newTarget;
	}

	public virtual void LateUpdate() {
		if (!target) return;
		Vector3 goalPosition = target.position + new Vector3(0f, 0f, -distance);
		transform.position = Vector3.Lerp(transform.position, goalPosition, Time.deltaTime * springiness);
	}
}
