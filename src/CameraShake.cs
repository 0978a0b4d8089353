using UnityEngine;
using System.Collections;

/// <summary>
/// The camera's shake: the compression wave of the singularity bomb sends ShakeCamera with the seconds
/// to shake, and the camera jitters around its place for that long, then returns to it.
/// </summary>
[System.Serializable]
public class CameraShake : MonoBehaviour
{
	public virtual IEnumerator ShakeCamera(float time)
	{
		Vector3 basePosition = transform.localPosition;
		while (time > 0)
		{
			time -= Time.deltaTime;
			transform.localPosition = basePosition + Random.insideUnitSphere * 0.3f;
			yield return null;
		}
		transform.localPosition = basePosition;
	}
}
