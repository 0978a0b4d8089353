/*
 * Each LateUpdate, places the camera distance behind the target and height above it, easing its
 * yaw and height toward the target's. It then fixes x at 25 and looks at the target. Without a
 * target it does nothing.
 */
using System;
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow"), Serializable]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float height;
	public float heightDamping;
	public float rotationDamping;

	public SmoothFollow()
	{
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		// Damping times deltaTime is the fraction of the remaining gap closed each frame. For
		// example, damping 3 at 0.02 s closes 6%. LerpAngle takes the short way around 360
		// degrees.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
		transform.position = target.position;
		transform.position = transform.position - currentRotation * Vector3.forward * distance;
		Vector3 v = transform.position;
		v.y = currentHeight;
		transform.position = v;
		Vector3 v2 = transform.position;
		v2.x = 25f;
		transform.position = v2;
		transform.LookAt(target);
	}

	public virtual void Main()
	{
	}
}
