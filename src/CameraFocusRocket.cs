using UnityEngine;

/// <summary>
/// Puts the flight camera's focus on the target: while enabled it hands the target to the
/// CameraScrollingRocket on the same camera.
/// </summary>
[System.Serializable]
public class CameraFocusRocket : MonoBehaviour {

	public Transform target;

	public virtual void OnEnable() {
		CameraScrollingRocket cameraScrolling = GetComponent(typeof(CameraScrollingRocket)) as CameraScrollingRocket;
		if (cameraScrolling) cameraScrolling.SetTarget(target);
	}
}
