/*
 * Each time the component is enabled, deactivates the whole object hierarchy after timespan
 * seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class disableAfterTimespan : MonoBehaviour
{
	public float timespan;

	public virtual void OnEnable()
	{
		Invoke("Disable", timespan);
	}

	public virtual void Disable()
	{
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Main()
	{
	}
}
