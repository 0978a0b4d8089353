/*
 * Pulls a rigidbody toward a point, holds it there, then bursts it outward and makes it grabbable
 * again. PointGravity, or PointGravityRagdoll for a body with child rigidbodies, starts its burst
 * coroutine by name at once, so the two run side by side. The pull begins after 3 s, and the burst
 * fires at 3.5 s. The burst sets the shared isStopped flag, which ends the pull loop, and clears
 * it one second later. Impact sounds stay off until the burst sets audioOn, and they play at the
 * vol read from PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ApplyEffects : MonoBehaviour
{
	public float burstPower = 30;
	public bool isRagdoll;
	public bool isStopped;
	public bool audioOn;
	[HideInInspector] public ParticleEmitter grabPS;
	[HideInInspector] public float vol;
	
	//Sound volume check
	public void Awake ()
	{
		vol = PlayerPrefs.GetFloat("SoundLevel");
		// In this class isRagdoll is only set here, for any object whose root is not tagged
		// "CanGrab".
		if (transform.root.tag != "CanGrab") isRagdoll = true;
	}
	
	//Plays a sound on hit
	public void OnCollisionEnter (Collision collision)
	{
		if (audioOn)
		{
			// Only impacts with relative speed above 5 units/s make a sound.
			if (collision.relativeVelocity.magnitude > 5)
			{
				audio.volume = vol;
				// A saved sound level of 0 keeps the hit silent.
				if (audio.volume > 0) audio.Play();
			}
		}
	}
	
	public IEnumerator PointGravity (float rangedGravity, Vector3 centerPoint, float objDistance)
	{
		// GravityBurst's 3.5 s timer starts now, so the burst lands 0.5 s after the pull loop
		// begins.
		StartCoroutine("GravityBurst", centerPoint);
		rigidbody.useGravity = false;
		rigidbody.AddForce(0,1,0, ForceMode.Impulse);
		rigidbody.AddTorque (Random.Range (0.05f, 0.15f), Random.Range (0.05f, 0.15f), Random.Range (0.05f, 0.15f), ForceMode.Impulse);
		yield return new WaitForSeconds (3f);
		// The passed objDistance only gates the first check; after that it is measured every
		// frame, and the loop ends inside 2 units or when the burst sets isStopped.
		while (objDistance > 2 && !isStopped)
		{
			rigidbody.AddForce((centerPoint - transform.position).normalized * rangedGravity);
			objDistance = Vector3.Distance(centerPoint, transform.position);
			yield return null;
		}
		// If the object reached the center before the burst, it is frozen there until GravityBurst
		// clears isKinematic.
		if (!isStopped) rigidbody.isKinematic = true;
	}
	
	//Find a particle emitter
	public void Start () 
	{
		grabPS = GetComponentInChildren<ParticleEmitter>();
	}
	
	public IEnumerator GravityBurst (Vector3 centerPoint)
	{
		ParticleEmitter grabPS = GetComponentInChildren<ParticleEmitter>();
		
		yield return new WaitForSeconds (3.5f);
		isStopped = true;
		audioOn = true;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		// VelocityChange ignores mass, so light and heavy pieces are flung alike; the 0.1 upward
		// modifier lifts them slightly.
		rigidbody.AddExplosionForce (burstPower, centerPoint, 0, 0.1f, ForceMode.VelocityChange);
		yield return new WaitForSeconds (1f);
		if (grabPS) grabPS.emit = false;
		// Retagging and clearing isStopped let a later pull run on this object again.
		gameObject.tag = "CanGrab";
		isStopped = false;
		Destroy (grabPS, 0.5f);
	}
	
	public IEnumerator PointGravityRagdoll (float rangedGravity, Vector3 centerPoint, float objDistance)
	{
		Component[] rigidbodys = GetComponentsInChildren (typeof(Rigidbody));
		foreach (Component rigidbodyl in rigidbodys)
		{
			(rigidbodyl as Rigidbody).useGravity = false;
		}
		
		StartCoroutine("GravityBurstRagdoll", centerPoint);
		rigidbody.useGravity = false;
		rigidbody.AddForce(0,2,0, ForceMode.Impulse);
		yield return new WaitForSeconds (3f);
		while (objDistance > 2 && !isStopped)
		{
			// Ragdolls are pulled with twice the given gravity.
			rigidbody.AddForce((centerPoint - transform.position).normalized * (rangedGravity * 2));
			objDistance = Vector3.Distance(centerPoint, transform.position);
			yield return null;
		}
		if (!isStopped) rigidbody.isKinematic = true;
	}
	
	public IEnumerator GravityBurstRagdoll (Vector3 centerPoint)
	{
		if (!grabPS) grabPS = GetComponentInChildren<ParticleEmitter>();
		yield return new WaitForSeconds (3.5f);
		Component[] rigidbodys = GetComponentsInChildren (typeof(Rigidbody));
		foreach (Component rigidbodyl in rigidbodys)
		{
			(rigidbodyl as Rigidbody).useGravity = true;
		}
		isStopped = true;
		audioOn = true;
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		// Ragdolls burst four times as hard, with a random upward lift from 0.1 to 0.4.
		rigidbody.AddExplosionForce (burstPower * 4, centerPoint, 0, Random.Range(0.1f, 0.4f), ForceMode.VelocityChange);
		transform.root.audio.volume = vol;
		if (transform.root.audio.volume > 0) transform.root.audio.Play();
		yield return new WaitForSeconds (1f);
		if (grabPS) grabPS.emit = false;
		gameObject.tag = "CanGrab";
		isStopped = false;
		Destroy (grabPS, 0.5f);
		
		//Detach from parent and remove the old root
		if (transform.parent)
		{
			// transform.root is read while still parented, so this schedules the old hierarchy's
			// root; detaching on the next line keeps this object out of that destruction.
			Destroy (transform.root.gameObject, 1.5f);
			transform.parent = null;
		}
	}
	
	public IEnumerator ApplyBlastEffect (float hitDelay, float hitForce, Vector3 centerPoint)
	{
		// The extra 3.1 s lines the blast up with the pull timeline: started alongside
		// PointGravity, a hitDelay of 0.5 waits 3.6 s, 0.1 s after the 3.5 s burst.
		hitDelay += 3.1f;
		yield return new WaitForSeconds (hitDelay);
		rigidbody.AddExplosionForce (hitForce, centerPoint, 0, 4, ForceMode.VelocityChange);
	}
}
