/*
 * Scores how close a player or a crate lands to this target. Awake records the starting pose.
 * Start and resetLevelObjectsOnLevelReload restore it and clear the hit flags. OnCollisionEnter
 * routes collisions by layer. The hit handlers grow a sphere around the stored centre until it
 * overlaps the relevant mask, then report a score to the game controller.
 */
using UnityEngine;

[System.Serializable]
public class BullseyeTargetController : MonoBehaviour {

	/// <summary>
	/// Captured once in Start, so the sphere checks stay centred on the start position even if the
	/// target moves.
	/// </summary>
	private Vector3 myPosition;
	private float myRadius;
	
	public LayerMask mask = -1;
	public LayerMask woodenCrateMask = 11;
	
	/// <summary>
	/// Once set, OnCollisionWithPlayer exits at once, so a player scores only once per reset.
	/// </summary>
	private bool hitWithPlayerDetected = false;
	private bool hitWithWoodenCrateDetected = false;
	
	#region Handlers
	public BaseClassGameController challengeGameController;
	
	private CameraScrollingCannonball cameraScrollingScript;
	#endregion
	
	Vector3 initPosition;
	Quaternion initRotation;
	
	Rigidbody myRigidbody;
	
	public bool inLevelEditor;

	public virtual void Awake()
	{
		initPosition = transform.position;
		initRotation = transform.rotation;
		
		myRigidbody = GetComponentInChildren(typeof(Rigidbody)) as Rigidbody;
	
	}
	
	// Use this for initialization
	public virtual void Start () {
		useGUILayout = false;
		hitWithPlayerDetected = false;
		myPosition = transform.position;
		myRadius = 5.5f;
		
		   
		if(Camera.main)
			cameraScrollingScript = Camera.main.GetComponent("CameraScrollingCannonball") as CameraScrollingCannonball;
		
		// In the level editor the controller keeps whatever was assigned in the inspector.
		if(!inLevelEditor)
			challengeGameController =  GameControllerCannonball.GetInstance();
		
		transform.position 	= initPosition;
		transform.rotation 	= initRotation;
		
		hitWithPlayerDetected = false;
		hitWithWoodenCrateDetected = false;
		
	}

	/// <summary>
	/// A soft reset only clears the flags; the pose is restored only on a hard reset.
	/// </summary>
	public virtual void resetLevelObjectsOnLevelReload(bool repositionLevelObjectsHardReset)
	{
		//only reset the box position when we wish hard reset (reset that includes repositioning levelobjects)
		if(repositionLevelObjectsHardReset)
		{
			hitWithPlayerDetected = false;
			transform.position = initPosition;
			transform.rotation = initRotation;
		}
		
		hitWithPlayerDetected = false;
		hitWithWoodenCrateDetected = false;
		
	}

	
	public virtual void OnCollisionEnter(Collision collision) 
	{
		// Nothing is scored without a controller, or after Bob has landed.
		if(challengeGameController && challengeGameController.applicationState!=ApplicationState.bobHasLandedAfterThrow)
		{
			if(LayerMask.NameToLayer(LayerNames.LAYERNAME_PLAYER)==collision.gameObject.layer) 
				OnCollisionWithPlayer(collision.gameObject, true);
			
			if(LayerMask.NameToLayer(LayerNames.LAYERNAME_WOODENCRATE)==collision.gameObject.layer) 
			{
				CrateHitHandler crateHitHandler = collision.gameObject.GetComponent("CrateHitHandler") as CrateHitHandler;
				
				// Marking the crate stops the same crate from being counted twice.
				if(crateHitHandler && !crateHitHandler.alreadyHitDetectedWithBullseyeTarget)
				{
					crateHitHandler.alreadyHitDetectedWithBullseyeTarget = true;
					
					OnCollisionWithWoodenCrate();
				}
			}
		}
	}
	
	/// <summary>
	/// After step i the radius is 0.3698 + 0.000845·i(i+1)/2. For example, step 10 gives about
	/// 0.416, and step 99 gives about 4.55. If nothing overlaps within 100 steps, nothing is
	/// reported.
	/// </summary>
	public virtual void OnCollisionWithWoodenCrate()
	{
		myRadius = 0.3698f;
		
		for(int i=0;i<100;i++)
		{
			myRadius += i*0.000845f;
		
			if(Physics.CheckSphere(myPosition, myRadius, woodenCrateMask.value))
			{
				hitWithWoodenCrateDetected = true;		
				
				int result = 100-i;
			
				result = 5;
				challengeGameController.OnCrateHit(result);
				
				break;
			}
		}
		
	}

	
	public virtual void OnCollisionWithPlayer(GameObject playerGO, bool playerProjectileTriggeredThisFnCallOnHit) 
	{
		myRadius = 0.3698f;
		
		// The camera is retargeted only if Camera.main existed in Start. It follows the ragdoll
		// spine when the hit object has one.
		if(cameraScrollingScript)
		{
			CannonballRagdollControl control = playerGO.GetComponent(typeof(CannonballRagdollControl)) as CannonballRagdollControl;
			
			if(control)
			{
				cameraScrollingScript.SetTarget(control.ragdollSpineTransform);
			}
			else
			{
				cameraScrollingScript.SetTarget(playerGO.transform);	
			}
			
			
			
			cameraScrollingScript.enabled = true;
			
			cameraScrollingScript.distance = -12;
		}
		
		for(int i=0;i<170;i++)
		{
			if(!hitWithPlayerDetected)
			{
				myRadius += i*0.000845f;
				
				// When the projectile makes the call, the flag is true on step 0, so the score is
				// 150-0+50 = 200. Otherwise an overlap at step 20 scores 180. The largest radius
				// is about 12.5.
				if(Physics.CheckSphere(myPosition, myRadius, mask.value) || playerProjectileTriggeredThisFnCallOnHit)
				{
					int result = 150-i;
					
					challengeGameController.OnBullseyeHit(result+50);
					hitWithPlayerDetected = true;
			   
					break;
				}
			}
			else
			{
				break;
			}
		}
		
		
	}
	
	
}
