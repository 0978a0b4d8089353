/*
 * Handles the same ragdoll throw without the bullseye or camera handling: it keeps the starting
 * pose, offers a coroutine that restores that pose and re-enables physics, declares the landing
 * from rigidbody velocity or a timeout, and reacts to collisions with hit sounds that are capped
 * after landing. Here OnEnable only clears the hit counter and does not start the reset coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CannonballRagdollControlEditorVersionNotUsedAnymoreUsingThesameScriptInBothEditorAndGame : MonoBehaviour {
	
	public AudioController audioController;

	public BaseClassGameController gameControllerThisChallenge;
	
	private bool alreadyTriggeredNextTryButton = false;
	public bool imActive;
	public float offsetTime;
	public Rigidbody mySplineRigidybody;
	
	private Vector3 initPosition;
	private Quaternion initRotation;
	private Rigidbody myRigidbody;
	private PlayerControls playerControl;
	private int bobHurtSoundPlayedIterations;
	public float lastHitSoundPlayedTime;
	
	public virtual void Awake(){
		initPosition = transform.position;
		initRotation = transform.rotation;
		
		myRigidbody = (Rigidbody)GetComponentInChildren(typeof(Rigidbody));
		playerControl = (PlayerControls)GetComponent(typeof(PlayerControls));

		bobHurtSoundPlayedIterations=0;
	}
	
	public virtual void Start() {
		bobHurtSoundPlayedIterations=0;
	}
	
	
	/// <summary>
	/// Kinematic for one frame while the pose is restored, then dynamic with gravity again; it also
	/// clears the active flag, the landing latch and the hit counter.
	/// </summary>
	public virtual IEnumerator resetLevelObjectsOnLevelReload(bool repositionLevelObjectsHardReset) {
		imActive = false;
		alreadyTriggeredNextTryButton = false;
		myRigidbody.isKinematic = true;
		if (repositionLevelObjectsHardReset) {
			transform.position = initPosition;
			transform.rotation = initRotation;
		}
		yield return null;
		myRigidbody.isKinematic = false; 
		myRigidbody.useGravity = true;
		bobHurtSoundPlayedIterations = 0;
		
		SkinnedMeshRenderer skinnedMeshRenderer = (SkinnedMeshRenderer)GetComponentInChildren(typeof(SkinnedMeshRenderer));
		if (skinnedMeshRenderer) skinnedMeshRenderer.enabled = true;
	}
	
	public virtual void OnEnable () {
		bobHurtSoundPlayedIterations=0;

		playerControl = (PlayerControls)GetComponent(typeof(PlayerControls));
	}
	
	public virtual void Update (){
		if (imActive && !alreadyTriggeredNextTryButton) {
			if (gameControllerThisChallenge) {
				// Proceeds unless some velocity component is at least 0.8 in magnitude and no more
				// than 1.95 seconds have passed since offsetTime.
				if(! ((Mathf.Abs (mySplineRigidybody.velocity.x) >= 0.8f ||
			    		Mathf.Abs (mySplineRigidybody.velocity.y) >= 0.8f ||
			    		Mathf.Abs (mySplineRigidybody.velocity.z) >= 0.8f) &&
			    		Time.time <= offsetTime + 1.95f) )
					{
					// Checked here so that an already landed state is not set again.
					if(gameControllerThisChallenge.applicationState !=ApplicationState.bobHasLandedAfterThrow){
						AudioController.inst.PlaySound(2);
						gameControllerThisChallenge.SetApplicationState(ApplicationState.bobHasLandedAfterThrow);
						alreadyTriggeredNextTryButton = true;
					}
				}
			}
		}
	}
	
	
	public virtual void OnCollisionEnter  ( Collision  collision   ){
		if(collision.gameObject.layer!=9){
			// After landing, hit reactions are limited by the per-try counter, which the coroutine
			// resets, to fewer than 5 handled hits.
			if (gameControllerThisChallenge==null || gameControllerThisChallenge.applicationState !=ApplicationState.bobHasLandedAfterThrow ||  bobHurtSoundPlayedIterations <5) {
				playerControl = (PlayerControls)GetComponent(typeof(PlayerControls));
				if (playerControl) playerControl.OnCollisionEnter (null); 
				else if (Time.time > lastHitSoundPlayedTime + 0.5f) if(AudioController.inst) { AudioController.inst.PlaySound(2); lastHitSoundPlayedTime = Time.time; }
				bobHurtSoundPlayedIterations++;
			}
		}
	}
}
