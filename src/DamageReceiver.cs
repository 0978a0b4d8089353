/*
 * Tracks hit points on a physics object and takes damage from direct calls or from collisions with
 * objects on the Cannonball layer. When hit points reach zero it turns on a child particle emitter
 * and, after detonationDelay seconds, broadcasts Detonate to this object and its children. Awake
 * records the starting hit points, position and rotation so that resetLevelObjectsOnLevelReload
 * can restore them later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class DamageReceiver : MonoBehaviour {

	public float hitPoints = 100.0f;
	public float detonationDelay = 0.0f;
	public Transform explosion;
	public Rigidbody deadReplacement;
	private Rigidbody instantiatedDeadReplacement;

	private float initHitPoints;
	private Vector3 initPosition;
	private Quaternion initRotation;
	private Rigidbody myRigidbody;
	private ParticleEmitter emitter;


	public virtual void Awake() {
		initHitPoints = hitPoints;
		initPosition = transform.position;
		initRotation = transform.rotation;
		// GetComponentInChildren also searches this object itself, so the required Rigidbody is
		// what it finds when no child is searched first.
		myRigidbody = (Rigidbody)GetComponentInChildren(typeof(Rigidbody));
	}

	
	public virtual void Start() {
		emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
	}
	
	
	
	public virtual void ApplyDamage(float damage) {
		// Once hit points are at or below zero, further damage is ignored, so detonation is
		// scheduled once per life. For example, 100 hit points and damage of 100 gives 0 and
		// schedules it, and a second hit returns here.
		if (hitPoints <= 0.0)
			return;
		
		hitPoints -= damage;
		if (hitPoints <= 0.0) {
			if(emitter)
				emitter.emit = true;
			Invoke("DelayedDetonate", detonationDelay);
		}
	}
	
	public virtual void OnCollisionEnter( Collision collision ) {

		if ( LayerMask.NameToLayer( "Cannonball" ) == collision.gameObject.layer ){
			// Each Cannonball hit deals 100, which with the default hitPoints of 100 sets off the
			// object in one hit.
			ApplyDamage( 100.0f );
		}
	}

	
	public virtual void DelayedDetonate() {
		BroadcastMessage("Detonate");
	}
	
	public virtual IEnumerator resetLevelObjectsOnLevelReload(bool repositionLevelObjectsHardReset){
		
		ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if(emitter)
			emitter.emit = false;
		// Both this body and any spawned dead replacement stay kinematic across the one-frame
		// yield below and become dynamic again after it.
		myRigidbody.isKinematic = true;
		hitPoints = initHitPoints;
		
		// Without a hard reset only hit points and physics state are restored, and the object
		// keeps its current pose.
		if(repositionLevelObjectsHardReset){
			transform.position	= initPosition;
			transform.rotation	= initRotation;
		}
		if(deadReplacement && instantiatedDeadReplacement) {
			instantiatedDeadReplacement.isKinematic = true;
			instantiatedDeadReplacement.transform.position = new Vector3(4000, instantiatedDeadReplacement.transform.position.y, instantiatedDeadReplacement.transform.position.z);
			instantiatedDeadReplacement.gameObject.SetActiveRecursively(true);
		}
		yield return null;
		
		myRigidbody.isKinematic = false;
		if(deadReplacement && instantiatedDeadReplacement)
			instantiatedDeadReplacement.isKinematic = false;
	}

	public virtual void Detonate() {
	}

	public virtual void Main() {}
}
