/*
 * On mobile, each frame restores the local rotation captured in Awake, then rolls the camera about
 * z by -camSteer times strengthMultiplicator. On other platforms, Start disables the component.
 */
using System;
using UnityEngine;

[Serializable]
public class camTiltingMobile : MonoBehaviour
{
	public float strengthMultiplicator;
	private Vector3 initRotation;

	public camTiltingMobile()
	{
		strengthMultiplicator = 6f;
	}

	public virtual void Awake()
	{
		initRotation = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}

	public virtual void Start()
	{
		if (!Blackbox.isRunningOnMobile)
		{
			enabled = false;
		}
	}

	public virtual void Update()
	{
		if (Blackbox.isRunningOnMobile)
		{
			transform.localEulerAngles = initRotation;
			transform.Rotate(0f, 0f, -Blackbox.camSteer * strengthMultiplicator);
		}
	}

	public virtual void Main()
	{
	}
}
