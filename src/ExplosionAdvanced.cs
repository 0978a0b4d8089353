/*
 * Applies an explosion at this object's position as soon as it starts. Every collider in range
 * gets damage that depends on its distance, and every rigidbody in range gets a push. If a
 * particle emitter is attached, it runs for half a second. The object then destroys itself after
 * explosionTimeout.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ExplosionAdvanced : MonoBehaviour
{
	public float explosionRadius;
	public float explosionPower;
	public float explosionDamage;
	public float explosionTimeout;

	public ExplosionAdvanced()
	{
		explosionRadius = 5f;
		explosionPower = 10f;
		explosionDamage = 100f;
		explosionTimeout = 2f;
	}

	public virtual IEnumerator Start()
	{
		Vector3 explosionPosition = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPosition, explosionRadius);

		foreach (Collider collider in colliders)
		{
			Vector3 closestPoint = collider.ClosestPointOnBounds(explosionPosition);
			float distance = Vector3.Distance(closestPoint, explosionPosition);
			// Damage falls off linearly from full at the centre to zero at the radius. For
			// example, with radius 5 and the closest point 2 away, the factor is 1 - 0.4 = 0.6,
			// and 0.6 times damage 100 gives 60.
			float hitPoints = 1f - Mathf.Clamp01(distance / explosionRadius);

			hitPoints *= explosionDamage;
			collider.SendMessageUpwards("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
		}

		colliders = Physics.OverlapSphere(explosionPosition, explosionRadius);
		foreach (Collider collider in colliders)
		{
			if (collider.rigidbody)
			{
				collider.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius, 3f);
			}
		}

		if (particleEmitter)
		{
			particleEmitter.emit = true;
			yield return new WaitForSeconds(0.5f);
			particleEmitter.emit = false;
		}

		UnityEngine.Object.Destroy(gameObject, explosionTimeout);
	}

	public virtual void Main()
	{
	}
}
