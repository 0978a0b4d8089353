using UnityEngine;

/// <summary>
/// Shakes the camera it sits on. ob is the rumble left: whoever wants a shake sets it, and it runs down by 100 a
/// second while the camera jitters about its resting place by up to ob/1000 units.
/// </summary>
[System.Serializable]
public class Shake : MonoBehaviour
{
	public float ob;
	private Vector3 rest;

	public virtual void Start()
	{
		rest = transform.localPosition;
	}

	public virtual void Update()
	{
		if (ob <= 0)
		{
			return;
		}
		ob = Mathf.Max(0, ob - 100 * Time.deltaTime);
		transform.localPosition = rest + Random.insideUnitSphere * (ob * 0.001f);
	}
}
