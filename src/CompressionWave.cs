/*
 * Plays a shockwave. WaveDistort works out a shake time from camera distance, broadcasts
 * ShakeCamera, starts WaveScale, and eases the mesh's _BumpAmt from maxDistort down to minDistort
 * over that time. WaveScale grows the object from minScale to maxScale over one second and then
 * destroys it, which also ends the distortion loop if that loop is still running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CompressionWave : MonoBehaviour
{
	public float minScale = 1;
	public float maxScale = 101;
	public float distortion = 128;
	public float minDistort;
	public float maxDistort = 128;
	public GameObject waveMesh;
	
	private float timeShake;
	
	//Grows the wave over time, then removes it
	public IEnumerator WaveScale (float time)
	{
		float originalTime = time;
		while (time > 0) 
		{
			time -= Time.deltaTime;
			Vector3 scale = transform.localScale;
			// time/originalTime falls from 1 toward 0, so scale grows from minScale toward
			// maxScale; Lerp clamps the final negative ratio, so the last frame is exactly
			// maxScale.
			scale.x = Mathf.Lerp(maxScale, minScale, time/originalTime);
			scale.y = Mathf.Lerp(maxScale, minScale, time/originalTime);
			scale.z = Mathf.Lerp(maxScale, minScale, time/originalTime);
			transform.localScale = scale;
			yield return null;
		}
		Destroy (gameObject);
	}
	
	//Create a ripple in the environment, based on player distance
	public IEnumerator WaveDistort ()
	{
		float playerCamDist = Vector3.Distance(Camera.main.transform.position, transform.position);
		// For example, a camera 48 units away gives (48 + 2) / 100 = 0.5 s of shake and
		// distortion.
		timeShake = (playerCamDist + 2) / 100;
		// The distortion mesh is turned to face the camera.
		waveMesh.transform.LookAt (Camera.main.transform);
		waveMesh.renderer.enabled = true;
		Camera.main.BroadcastMessage("ShakeCamera", timeShake);
		StartCoroutine (WaveScale (1));
		float originalTime = timeShake;
		while (timeShake > 0) 
		{
			timeShake -= Time.deltaTime;
			distortion = Mathf.Lerp(minDistort, maxDistort, timeShake/originalTime);
			waveMesh.renderer.material.SetFloat ("_BumpAmt", distortion);
			yield return null;
		}
	}
}
