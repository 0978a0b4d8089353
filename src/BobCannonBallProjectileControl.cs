using UnityEngine;

[System.Serializable]
public class BobCannonBallProjectileControl : MonoBehaviour {

	public bool inLevelEditor;
	
	public GameObject ragdollReplacementOriginal;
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
	
	
	
	Vector3 prevFrameVelocity;
	
	float airTime = 0;
	public float shootOffsetTime = -1;  //if -1 then use the offsettime on the ragdoll instance
	
	public RagdollActivator ragdollActivator;
	public AimGun aimGunForUserMadeLevels;
	
	public GameObject SmokeTrailContainer;
	private ParticleEmitter myEmitter;
	private Transform myEmittersParent;
	
	public virtual void Awake () 
	{
		// The controller's volume is copied first but then always overwritten by the saved
		// SoundLevel, so the launch sound only plays when that preference is above zero.
		if(AudioController.inst)
			audio.volume = AudioController.inst.audio.volume;
		
		audio.volume = PlayerPrefs.GetFloat("SoundLevel");
		
		if(audio.volume>0)
			audio.Play();
		
		// Seeded here so the first frame has a valid previous position.
		prevFramePosition = this.transform.position;
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		if(!inLevelEditor)
			cameraScrollingScript = Camera.main.GetComponent("CameraScrollingCannonball") as CameraScrollingCannonball;
		
		if(!gameControllerThisChallenge)
			gameControllerThisChallenge = EditorCannonball.GetInstance() as BaseClassGameController;
		
		useGUILayout = false;
		
		if(!inLevelEditor)
			cameraCTRLViewSwitcher = Camera.main.GetComponent("CameraCTRLViewSwitcherCannonball") as  CameraCTRLViewSwitcherCannonball;
		
		bullseyeTargetControllerScript = target.GetComponent("BullseyeTargetController") as BullseyeTargetController;
		
		airTime = 0;
		
	}
	
	/// <summary>
	/// Runs on every re-enable, so a reused projectile starts with the target camera unswitched and
	/// its smoke trail reattached and emitting again.
	/// </summary>
	public virtual void OnEnable() {
		switchedToTargetCam = false;
		
		airTime = 0;
		
		if(!myEmitter)
			myEmitter = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		
		if(myEmitter)
		{
			if(myEmittersParent)
				myEmitter.transform.parent = myEmittersParent;
			else
				myEmitter.transform.parent = gameObject.transform; //add back the particle emitter to the projectile
			
			// This unconditional assignment overrides the branch above, so the emitter always ends
			// up under this projectile at its local origin.
			myEmitter.transform.parent = gameObject.transform; //add back the particle emitter to the projectile
			
			myEmitter.transform.localPosition = new Vector3(0,0,0);
			myEmitter.emit = true;	
		}
	}

	/// <summary>
	/// Measured from shootOffsetTime; with the default of -1 the result is Time.time plus one
	/// second.
	/// </summary>
	public virtual float getAirTime()
	{
		airTime = Time.time-shootOffsetTime;
		
		return airTime;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		// Captured every frame because by OnCollisionEnter the contact has already changed the
		// rigidbody's velocity; replace() hands this pre-impact value to the ragdoll.
		prevFrameVelocity = rigidbody.velocity;
		
		target = gameControllerThisChallenge.target;
		
		if(target && !switchedToTargetCam)
		{
			Vector3 originPos = target.transform.position;
			float dist = Vector3.Distance(transform.position, originPos);
			
			// Within 5 units of the target the camera switches to view 2 once, and only for the
			// projectile the controller is focused on.
			if(dist<5)
			{
				if(!inLevelEditor 
					&& gameControllerThisChallenge.focussedProjectile==gameObject) //only for the non-editor version
				{
					cameraScrollingScript.enabled = false;
					cameraCTRLViewSwitcher.StartCoroutine(cameraCTRLViewSwitcher.triggerSwitchView(2));
					switchedToTargetCam = true;
				}
			}
		}
			
	}
	
	/// <summary>
	/// Children are matched by name, so only bones with the same name under both hierarchies get
	/// copied; unmatched ones keep their pose.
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
		Debug.Log("setRagdollActiveRecursively)");
		
		Transform[] trs = ragdolls.GetComponentsInChildren(typeof(Transform)) as Transform[];
		foreach(Transform t in trs)
        {
			t.gameObject.active = shouldBeActive;
			Debug.Log(t.gameObject.name);
		}
	}
	
	
	/// <summary>
	/// Order matters: the pose is copied and velocity handed over before this projectile is
	/// destroyed or deactivated, otherwise the ragdoll would appear at a stale pose and drop from
	/// rest.
	/// </summary>
	public virtual void replace () 
	{
		if(!ragdollReplacementInstance)
			ragdollReplacementInstance = ragdollReplacement;
		
		//copy position and rotation to the game object that will not die
		CopyTransformsRecurse(myModel.transform, ragdollReplacementInstance.transform);
		
		CannonballRagdollControl control = ragdollReplacementInstance.gameObject.GetComponent("CannonballRagdollControl") as CannonballRagdollControl;
		
		if(!inLevelEditor 
			&& gameControllerThisChallenge.focussedProjectile==gameObject) //only for the non-editor version
		{
			if(control && !gameControllerThisChallenge.bullseyeHit)
			{

				ragdollSpineTransform = control.ragdollSpineTransform;
				
				cameraScrollingScript.SetTarget(ragdollSpineTransform);
				cameraScrollingScript.distance = -12;
			}
			
			// Outside the focused, non-editor case control is not null-checked; a replacement
			// without CannonballRagdollControl fails at offsetTime below.
			control.target = target;
		}
		
		ragdollReplacementInstance.rigidbody.isKinematic = false;
		
		Component[] components= ragdollReplacementInstance.GetComponentsInChildren(typeof(Rigidbody));
		
		foreach(Rigidbody myRB in components)
		{
			// Kinematic bodies are driven by animation or joints, so setting their velocity would
			// have no effect.
			if(!myRB.isKinematic) //dont do it for the kinematic rigidbodies
			{
				//we want the body to take over this projectiles velocity
				myRB.velocity = prevFrameVelocity;
			}
		}
		
		if(!myEmitter)
			myEmitter = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		
		if(myEmitter)
		{
			myEmitter.emit = false;
			
			// The emitter is parented to the game controller so the trail survives this object's
			// destruction; OnEnable restores it later.
			myEmittersParent = myEmitter.transform.parent;
			myEmitter.transform.parent = gameControllerThisChallenge.gameObject.transform;
		}
		
		// Marks the ragdoll's launch time so its own air time counts from impact.
		control.offsetTime = Time.time;
		control.imActive = true;
		
		if(!inLevelEditor)
		{
			GameObject.Destroy(gameObject);
		}
		else
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	
	public virtual void OnCollisionEnter(Collision collision) {
		
		//if unpause in between the cancon cannot be displayed
		if(collision.gameObject.layer==LayerMask.NameToLayer(LayerNames.LAYERNAME_GAMEFINISHED))
		{
			return;
		}
		
		if(collision.gameObject.layer==LayerMask.NameToLayer(LayerNames.LAYERNAME_PLAYERRAGDOLL))
		{
			return;
		}
		

		// Must come after the layer checks only for cheapness; any collision while not playing
		// leaves the projectile intact.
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
		
		
		// Hitting the final player layer scores against the target and may also trigger the target
		// camera if that has not yet happened in Update.
		if(LayerMask.NameToLayer(LayerNames.LAYERNAME_PLAYERFINAL)==collision.gameObject.layer)	
		{
			if(gameControllerThisChallenge)
			{
				target = gameControllerThisChallenge.target;
				bullseyeTargetControllerScript = target.GetComponent("BullseyeTargetController") as BullseyeTargetController;
			}
			
			if(!switchedToTargetCam)
			{
				Vector3 originPos = target.transform.position;
				float dist = Vector3.Distance(transform.position, originPos);
			
				if(dist<5)
				{
					if(!inLevelEditor 
						&& gameControllerThisChallenge.focussedProjectile==gameObject) //only for the non-editor version
					{
						cameraScrollingScript.enabled = false;
						cameraCTRLViewSwitcher.StartCoroutine(cameraCTRLViewSwitcher.triggerSwitchView(2));
						switchedToTargetCam = true;
					}
				}
			}
			
			// The ragdoll, not this projectile, is passed so the target can point the camera at
			// its spine.
			bullseyeTargetControllerScript.OnCollisionWithPlayer((this.ragdollReplacement.gameObject),true);
		}
		else
		{
			//restore the scale because it got modified because of the ragdoll script
			ragdollReplacement.gameObject.transform.localScale = myModel.transform.lossyScale;
		}
		
		replace();
	}
	
}
