/*
 * Turns a flying projectile into a ragdoll when it hits something. Update stores the rigidbody
 * velocity every frame and sets a flag once the projectile is within 5 units of the target.
 * OnCollisionEnter drops collisions that should be ignored and tells the bullseye target about
 * hits on the final player layer. It then calls replace, which copies the model's pose onto the
 * ragdoll, hands it the stored velocity, detaches the smoke emitter and deactivates this object.
 * getAirTime depends on shootOffsetTime being set at launch.
 */
using UnityEngine;

[System.Serializable]
public class BobCannonBallProjectileControlEditorVersionUnused : MonoBehaviour {

	
	public GameObject ragdollReplacement;
	public GameObject ragdollReplacementInstance;
	
	#region Handlers et al
	public GameObject myModel;
	public GameObject target;
	
	Vector3 prevFramePosition;
	
	bool switchedToTargetCam = false;
	private CameraCTRLViewSwitcherCannonball cameraCTRLViewSwitcher;
	
	public LayerMask myTargetLayerMask = -1;
	public Transform myTargetCenterPoint;
	
	private BullseyeTargetController bullseyeTargetControllerScript;
	
	public BaseClassGameController gameControllerThisChallenge;
	private CameraScrollingCannonball cameraScrollingScript;
	#endregion
	
	public Vector3 initVelocity;
	public Transform ragdollSpineTransform;
	
	
	
	/// <summary>
	/// Written in Update and read by replace. By the time OnCollisionEnter runs, the physics step
	/// has already applied the impact, so the ragdoll takes the velocity from before the hit.
	/// </summary>
	Vector3 prevFrameVelocity;
	
	float airTime = 0;
	/// <summary>
	/// getAirTime uses this value as it is. If launch happened at 10.0 and a collision arrives at
	/// 10.3, the air time is 0.3, which is inside the 0.5 s window.
	/// </summary>
	public float shootOffsetTime = -1;  //if -1 then use the offsettime on the ragdoll instance
	
	public RagdollActivator ragdollActivator;
	public AimGun aimGunForUserMadeLevels;
	
	public GameObject SmokeTrailContainer;
	private ParticleEmitter myEmitter;
	private Transform myEmittersParent;
	
	public virtual void Awake () 
	{
		prevFramePosition = this.transform.position;
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		if(!gameControllerThisChallenge)
			gameControllerThisChallenge = EditorCannonball.GetInstance() as BaseClassGameController;
		
		useGUILayout = false;

		// target must be assigned before Start runs, because its BullseyeTargetController is
		// looked up here without a null check.
		bullseyeTargetControllerScript = target.GetComponent("BullseyeTargetController") as BullseyeTargetController;
		
		airTime = 0;
		
	}
	
	/// <summary>
	/// Resetting here lets a deactivated projectile be enabled again and reused.
	/// </summary>
	public virtual void OnEnable() {
		airTime = 0;
	}

	public float getAirTime()
	{
		airTime = Time.time-shootOffsetTime;
		
		return airTime;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		prevFrameVelocity = rigidbody.velocity;
		
		// In this class the proximity check only sets the flag; it never switches the camera.
		if(target && !switchedToTargetCam)
		{
			Vector3 originPos = target.transform.position;
			float dist = Vector3.Distance(transform.position, originPos);
			
			if(dist<5)
			{
				switchedToTargetCam = true;
			}
		}
			
	}
	
	/// <summary>
	/// Copies world position and rotation, not scale, and matches children by name one level at a
	/// time. A child of dst with no same-named direct child under src keeps its own pose, and so
	/// does its whole subtree.
	/// </summary>
	public static void CopyTransformsRecurse (Transform src, Transform dst) 
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		
		
		foreach (Transform child in dst)  //child is your child transform
		{
			var curSrc = src.Find(child.name);
			
			if (curSrc)
			{
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}
	
	public void setRagdollActiveRecursively(GameObject ragdolls, bool shouldBeActive)
	{
		// GetComponentsInChildren also returns the root's own Transform, so the root object is
		// switched as well.
		Transform[] trs = ragdolls.GetComponentsInChildren(typeof(Transform)) as Transform[];
		foreach(Transform t in trs)
        {
			t.gameObject.active = shouldBeActive;
			Debug.Log(t.gameObject.name);
		}
	}
	
	
	public virtual void replace () 
	{
		// The instance falls back to the assigned replacement, so the same ragdoll object is moved
		// and reused rather than cloned.
		if(!ragdollReplacementInstance)
			ragdollReplacementInstance = ragdollReplacement;
		
		//copy position and rotation to the game object that will not die

		CopyTransformsRecurse(myModel.transform, ragdollReplacementInstance.transform);
		
		// The replacement must carry a CannonballRagdollControl, because control is used below
		// without a null check.
		CannonballRagdollControl control = (CannonballRagdollControl)ragdollReplacementInstance.gameObject.GetComponent("CannonballRagdollControl");
		
		ragdollReplacementInstance.rigidbody.isKinematic = false;
		
		Component[] components= ragdollReplacementInstance.GetComponentsInChildren(typeof(Rigidbody));
		
		// This loop sets the velocity on every child rigidbody, kinematic ones included.
		foreach(Rigidbody myRB in components)
		{
			myRB.velocity = prevFrameVelocity;
		}

		ParticleEmitter emitter = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		if(emitter)
		{
			emitter.emit = false;
			// The emitter is unparented so the trail survives this object being deactivated.
			emitter.transform.parent = null;
		}
		
		control.offsetTime = Time.time;
		control.imActive = true;
		
		this.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The checks run in order: game-finished layer, ragdoll layer, paused game, then the
	/// early-flight window for the projectile layer. Any match returns before replace.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision) 
	{
		//if unpause in between the cancon cannot be displayed
		if(collision.gameObject.layer==LayerMask.NameToLayer(LayerNames.LAYERNAME_GAMEFINISHED))
		{
			return;
		}
		
		if(collision.gameObject.layer==LayerMask.NameToLayer(LayerNames.LAYERNAME_PLAYERRAGDOLL))
		{
			return;
		}
		

		if(!gameControllerThisChallenge.playing)  //never collide when game is paused
		{
			return;
		}
			
		//bob does not blow up 0.5 second after launch... pretty random, but was the feeling in the video...maybe he collides to fast with the canon or moves out from the 
		//canon too slow...
		if(collision.gameObject.layer==LayerMask.NameToLayer(LayerNames.LAYERNAME_PROJECTILEBOB)
			&& getAirTime()<=0.5f)
		{
			return;
		}
		
		if(LayerMask.NameToLayer(LayerNames.LAYERNAME_PLAYERFINAL)==collision.gameObject.layer)	
		{
			bullseyeTargetControllerScript.OnCollisionWithPlayer((gameObject),true);
		}
		else
		{
			
			// The model's world scale becomes the ragdoll's local scale.
			ragdollReplacement.gameObject.transform.localScale = myModel.transform.lossyScale;
			
		}
			
		// Reached on both branches, so every collision that passes the filters swaps in the
		// ragdoll.
		replace();
	}
	
}
