using UnityEngine;

/// <summary>
/// The flight camera: follows its target from `distance` in front of the scene, easing toward it
/// with `springiness`, so a smaller distance closes in.
/// </summary>
[System.Serializable]
public class CameraScrollingRocket : MonoBehaviour {

	public Transform target;
	public float distance = 20f;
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
