/*
 * Runs one throw of a ragdoll: on enable it restores the starting pose and re-enables physics,
 * each frame it checks a rigidbody's velocity to decide when the throw has come to rest, and on
 * collisions it plays hit reactions and notifies a bullseye target. A per-try hit counter links
 * the collision handling to the landing state.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CannonballRagdollControl : MonoBehaviour {

	public AudioController audioController;
	public Transform ragdollSpineTransform;

	private CameraScrollingCannonball cameraScrollingScript;
	public bool inLevelEditor=true;
	public GameObject target;
	private BullseyeTargetController bullseyeTargetControllerScript;
	
	public BaseClassGameController gameControllerThisChallenge;

	private bool alreadyTriggeredNextTryButton = false;
	public bool imActive;
	public float offsetTime;
	public Rigidbody mySplineRigidybody;

	/// <summary>
	/// Captured in Awake, which Unity runs before OnEnable, so the reset started from OnEnable
	/// restores a valid pose.
	/// </summary>
	private Vector3 initPosition;
	private Quaternion initRotation;
	private Rigidbody myRigidbody;
	private PlayerControls playerControl;
	private int bobHurtSoundPlayedIterations;
	public float lastHitSoundPlayedTime;

	public virtual void Awake(){
		playerControl = (PlayerControls)GetComponent(typeof(PlayerControls));
		initPosition = transform.position;
		initRotation = transform.rotation;
		myRigidbody = (Rigidbody)GetComponentInChildren(typeof(Rigidbody));
		bobHurtSoundPlayedIterations=0;
	}

	public virtual void Start() {
		bobHurtSoundPlayedIterations=0;
		if(!inLevelEditor)
			cameraScrollingScript = Camera.main.GetComponent("CameraScrollingCannonball") as CameraScrollingCannonball;
	}

	public virtual void repositionMe () {
		transform.position = initPosition;
		transform.rotation = initRotation;
	}
	
	/// <summary>
	/// Holds the body kinematic for one frame while it is moved back, then restores dynamics and
	/// gravity and clears the per-try state.
	/// </summary>
	public virtual IEnumerator resetLevelObjectsOnLevelReload(bool repositionLevelObjectsHardReset) {
		imActive = false;
		alreadyTriggeredNextTryButton = false;
		myRigidbody.isKinematic = true;
		if (repositionLevelObjectsHardReset) repositionMe ();
		yield return null;
		myRigidbody.isKinematic = false; 
		myRigidbody.useGravity = true;
		bobHurtSoundPlayedIterations = 0;

		SkinnedMeshRenderer skinnedMeshRenderer = (SkinnedMeshRenderer)GetComponentInChildren(typeof(SkinnedMeshRenderer));
		if (skinnedMeshRenderer) skinnedMeshRenderer.enabled = true;
	}

	public virtual void OnEnable () {
		StartCoroutine(resetLevelObjectsOnLevelReload(true));
		playerControl = (PlayerControls)GetComponent(typeof(PlayerControls));
		bobHurtSoundPlayedIterations=0;
	}

	public virtual void Update (){
		if (!imActive) return;
		if (alreadyTriggeredNextTryButton) return;
		if (!gameControllerThisChallenge) return;
		if (gameControllerThisChallenge.applicationState == ApplicationState.bobHasLandedAfterThrow) return;

		// Landing happens once every velocity component is under 0.8 in magnitude, or once 1.95
		// seconds have passed after offsetTime; a body still moving at x = 2 keeps waiting until
		// that timeout.
		if (Mathf.Abs (mySplineRigidybody.velocity.x) >= 0.8f || Mathf.Abs (mySplineRigidybody.velocity.y) >= 0.8f || Mathf.Abs (mySplineRigidybody.velocity.z) >= 0.8f) 
			if (Time.time <= offsetTime+1.95f) return;

		AudioController.inst.PlaySound(2);
		gameControllerThisChallenge.SetApplicationState(ApplicationState.bobHasLandedAfterThrow);
		// Latch so the landing fires only once per try.
		alreadyTriggeredNextTryButton = true;
	}

	public virtual void OnCollisionEnter  ( Collision  collision   ){
		// Layer 9 contacts are ignored; layer 10 contacts also notify the bullseye controller
		// outside the level editor.
		if(collision.gameObject.layer!=9){
			if(10==collision.gameObject.layer){
				if (!inLevelEditor) {
					bullseyeTargetControllerScript = target.GetComponent ("BullseyeTargetController") as BullseyeTargetController;
					bullseyeTargetControllerScript.OnCollisionWithPlayer (gameObject, true); 
				}
			}
			
			// After landing, hits are handled only while the per-try counter is below 5, so three
			// hits before landing leave room for two more.
			if (gameControllerThisChallenge==null || gameControllerThisChallenge.applicationState !=ApplicationState.bobHasLandedAfterThrow ||  bobHurtSoundPlayedIterations <5) {
				playerControl = (PlayerControls)GetComponent(typeof(PlayerControls));
				if (playerControl) playerControl.OnCollisionEnter (null); 
				else if (Time.time > lastHitSoundPlayedTime + 0.5f) if(AudioController.inst) { AudioController.inst.PlaySound(2); lastHitSoundPlayedTime = Time.time; }
				bobHurtSoundPlayedIterations++;
			}

		}		
	}
}
