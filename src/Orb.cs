/*
 * Drives the blue orb. Its spheres are hidden at Start until OrbOn shows them and turns on
 * spinning. OrbOn starts Shrink after 0.25 s and raises maxSpeed to 500 at 2.5 s. Shrink waits a
 * further 2.45 s, scales the orb down over 0.5 s and destroys it, roughly 3.2 s after OrbOn.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Orb : MonoBehaviour
{
	public Transform innerSphere;
	public Transform outerSphere;
	public float rotSpeed = 1;
	public float minSpeed = 1;
	public float maxSpeed = 300;
	public float minScale = 0.01f;
	public float maxScale = 1f;
	
	private bool rotating;
	
	//Hide Blue Orb spheres
	public void Start ()
	{
		innerSphere.renderer.enabled = false;
		outerSphere.renderer.enabled = false;
	}
	
	//Rotates the Blue Orb
	public void Update ()
	{
		if (rotating)
		{
			// The blend uses Time.time since the game started, not since OrbOn, so after 4 s of
			// play time the speed sits at maxSpeed.
			rotSpeed = Mathf.Lerp (minSpeed, maxSpeed, Time.time * 0.25f );
			innerSphere.Rotate(0,0,rotSpeed * Time.deltaTime);
			outerSphere.Rotate(0,0,rotSpeed * Time.deltaTime);
		}
	}
	
	//Activate Orb
	public IEnumerator OrbOn ()
	{
		innerSphere.renderer.enabled = true;
		outerSphere.renderer.enabled = true;
		rotating = true;
		yield return new WaitForSeconds (0.25f);
		StartCoroutine (Shrink());
		yield return new WaitForSeconds (2.25f);
		maxSpeed = 500;
	}
	
	//Shrink Orb before main blast
	public IEnumerator Shrink ()
	{
		yield return new WaitForSeconds (2.45f);
		float duration = 0.5f;
		float t = 0.0f;
		while (t < duration) {
            // Transition smoothly over time.
			Vector3 scale = transform.localScale;
			scale.x = Mathf.Lerp(maxScale, minScale, t/duration);
			scale.y = Mathf.Lerp(maxScale, minScale, t/duration);
			scale.z = Mathf.Lerp(maxScale, minScale, t/duration);
			transform.localScale = scale;
            yield return null;
        // t grows after the yield, so the first frame uses exactly maxScale; the loop exits before
        // the ratio reaches 1, so the orb is destroyed just above minScale.
        t += Time.deltaTime;
         }
		Destroy (gameObject);
        
	}
}
