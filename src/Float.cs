/*
 * Bobs the object vertically around its start height along a sine wave with a random per-instance
 * phase.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[System.Serializable]
public class Float : MonoBehaviour
{
	public float height = 0.2f;
	public int speed = 5;
	private float originalPosition;
	private float Phase;
	public virtual void Start()
	{
		Phase = Random.value;
		originalPosition = transform.position.y;
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		// Amplitude is height/2, so 0.2 swings ±0.1.
		position.y = originalPosition + Mathf.Sin((Time.time + Phase) * speed) * height / 2.0f;
		transform.position = position;
	}
	public virtual void Main()
	{
	}
}
