using UnityEngine;


/// <summary>
/// Aims the cannon from the pointer, turns pointer distance into shot power and fires. Outside the
/// level editor each shot is a fresh instance. In the editor it reuses pooled projectiles and
/// ragdolls.
/// </summary>
[System.Serializable]
public class AimGun : MonoBehaviour {
	public bool inLevelEditor;
	
	private GameController globalGameController;
	
	private int maxProjectilesAtOnce;
	
	public GameObject bobAnimatedPreShootVersion;
	
	
	public Collider colliderCannonBarrel;
	
	public GameObject shotEffectGO;
	
	
	public int tries = 0;
	
	public GameObject ragdollReplacement;
	private GameObject instantiatedRagdollReplacement  = null;
	
	/// <summary>
	/// The pool arrays hold 12 slots, but only indices 0 to maxProjectilesAtOnce-1 (0 to 10) are
	/// ever filled or handed out.
	/// </summary>
	private Rigidbody[] projectiles = new Rigidbody[ 12];
	private GameObject[] ragdollReplacements = new GameObject[ 12];
	private bool[] isProjectileFreeList = new bool[ 12];
	private bool[] isRagdollFreeList = new bool[ 12];
	
	
	public Rigidbody projectile;  // the physical projectil which will get instantiated for each shot
	private float initialSpeed = 27;  // how fast should the projectil get accelerated at the beginning. afterwards its just gravity
	
	public GameObject bulletOffsetMarker;  //  the position where the projectils will get spawned, also the point, around which the body will rotate to
	
	private Vector3 screenMousePosWithDepth;  // just an intermediate vector used for screenspace to worldspace conversion for the mouse position (will be the aiming direction for the cannon)
	private Vector3 aimPoint;  // just an intermedieat vector (see above)
	
	private Quaternion targetRotation;  // the final rotation we want to achive for the frame (can be random, depend or be between two bounds)
	
	private bool playerHasTriggeredFire = false;
	
	private bool readyAfterSceneLoad = false;
	
	
	public BaseClassGameController gameControllerThisChallenge;  // persistent singleton for keeping important game attributes across level reloads / multiple tries
	
	private CameraScrollingCannonball cameraScrollingScript;
	
	public Rigidbody instantiatedProjectile;  // the instantiated projectiles / copies which still have to be assigned parameters like initial velocity, that happens in update()
	
	public Camera myCam;  // not camera.main because we only need the current camera playing atm. and there might be textures in between the renderings in a render to texture situation so that it might be ambiguous why camera is off when using camera.main
	
	
	public bool playingWithScrollingCameraMode = true;  // is used to determine if an orthogonal (false) or non-orthogonal (true) camera is used
	public bool inNonEditorCannonballMode = false;  // should be automatically true for menuless challenge mode, false for menu mode or in Editor
	

	/// <summary>
	/// Setting this to true stops aiming in Update and blocks another Fire until prepareForNextShot
	/// or an external call clears it.
	/// </summary>
	public virtual void SetPlayerHasAlreadyTriggeredFire (bool hasTriggered ){
		playerHasTriggeredFire = hasTriggered;
	}
	
	Quaternion initRotation;
	
	
	public virtual void OnSceneEnabled ( bool repositionLevelObjectsHardReset  ){
		transform.rotation = initRotation;
	}


	/// <summary>
	/// Includes inactive children, so a ragdoll that was switched off can be switched back on as a
	/// whole.
	/// </summary>
	public virtual void setRagdollActiveRecursively (GameObject ragdolls ,bool shouldBeActive ){
		Component[] transforms= ragdolls.GetComponentsInChildren(typeof(Transform), true);
		
		foreach(Component transformEntry in transforms){
			if(transformEntry.gameObject){
				transformEntry.gameObject.active = shouldBeActive;
			}
		}
	}

	
	public virtual void Awake (){
		tries = 0;
		
		// Must stay at or below the pool array length of 12, or the setup loop indexes past the
		// arrays.
		maxProjectilesAtOnce = 11;
		
		initRotation = transform.rotation;
		
		if(Camera.main){
			myCam = Camera.main;
		}
	}
	
	public virtual void Start (){
		tries = 0;
		
		globalGameController = GameController.GetInstance();
		
		initRotation = transform.rotation;
		
		// myCam comes from Awake, so this needs Camera.main to have existed then.
		if(playingWithScrollingCameraMode){
			cameraScrollingScript = myCam.GetComponent(typeof(CameraScrollingCannonball)) as CameraScrollingCannonball;  // temporary
		}

		if(!bulletOffsetMarker){
			bulletOffsetMarker = gameObject;
		}

		if(playingWithScrollingCameraMode || inNonEditorCannonballMode){  // this has to be done independant of being in level editor or not
			gameControllerThisChallenge = GameControllerCannonball.GetInstance() as BaseClassGameController;
			
			useGUILayout = false;	
			
			// we need to make sure not to Instantiate until the level is fully loaded
			Invoke("setReadyAfterSceneLoad", 0.75f );
		}
		
		setupProjectilesAndRagdollReplacements();
		
	}


	/// <summary>
	/// Projectiles are only pooled in the editor. Ragdolls are pooled in both modes, and outside
	/// the editor the ones from the last round are destroyed and rebuilt.
	/// </summary>
	public virtual void setupProjectilesAndRagdollReplacements (){
		//Destroy other from previous try
		
		if(!bulletOffsetMarker){
			bulletOffsetMarker = gameObject;
		}
		
		for(var i=0; i<maxProjectilesAtOnce; i++){
			if(inLevelEditor){
				instantiatedProjectile = (Rigidbody)Instantiate(projectile, bulletOffsetMarker.transform.position, transform.localRotation);

				projectiles[ i] = instantiatedProjectile;
				
				instantiatedProjectile.gameObject.SetActiveRecursively(false);
			}
			
			if(!inLevelEditor){
				if(ragdollReplacements[i]){
					Destroy(ragdollReplacements[i].gameObject);
				}
			}
			
			// Each ragdoll is parked far outside the play area until a shot claims it.
			instantiatedRagdollReplacement = (GameObject)Instantiate(ragdollReplacement, new Vector3(2000.2f, 1000), transform.localRotation);
			
			
			if(!inLevelEditor){
				// Outside the editor gameControllerThisChallenge must already be set, or this line
				// throws.
				instantiatedRagdollReplacement.transform.parent = gameControllerThisChallenge.gameObject.transform;
			}
			ragdollReplacements[i] =  instantiatedRagdollReplacement.gameObject;

			var ragdollControl = instantiatedRagdollReplacement.GetComponent(typeof(CannonballRagdollControl)) as CannonballRagdollControl;
			ragdollControl.inLevelEditor = inLevelEditor;

			if(!inLevelEditor){
				// Pooled ragdolls start fully inactive and are only switched on by Fire.
				setRagdollActiveRecursively(instantiatedRagdollReplacement.gameObject, false);
			}

			isProjectileFreeList[i] = true;
			isRagdollFreeList[i] = true;
			
		}
	}
	
	/// <summary>
	/// Hands out the first free slot. When all slots are taken, every slot is marked free again and
	/// slot 0 is reused. For example, the 12th shot in a row takes back slot 0 while older
	/// projectiles stay where they landed.
	/// </summary>
	public virtual Rigidbody getFreeProjectile() {
		var freeIndex = -1;
		for(var i=0; i<maxProjectilesAtOnce; i++){
			if(isProjectileFreeList[i]){
				freeIndex=i;
				isProjectileFreeList[i] = false;
				break;
			}
		}
		
		if(freeIndex == -1){
			for(var i=0; i<maxProjectilesAtOnce; i++){
				isProjectileFreeList[i] = true;
			}
			isProjectileFreeList[0] = false;
			freeIndex = 0;
		}
		
		return projectiles[ freeIndex];
	}
	
	/// <summary>
	/// Same wrap-around rule as getFreeProjectile, over its own free list, so the two pools can
	/// hand out different indices.
	/// </summary>
	public virtual GameObject getFreeRagdoll() {
		var freeIndex = -1;
		for(var i=0; i<maxProjectilesAtOnce; i++){
			if(isRagdollFreeList[i]){
				freeIndex=i;
				isRagdollFreeList[i] = false;
				break;
			}
		}
		
		if(freeIndex == -1){
			for(var i=0; i<maxProjectilesAtOnce; i++){
				isRagdollFreeList[i] = true;
			}
			isRagdollFreeList[0] = false;
			freeIndex = 0;
		}
		
		return ragdollReplacements[ freeIndex];
	}
	
	
	/// <summary>
	/// Marks every slot free and hides all projectiles. Active ragdolls restore the level objects
	/// they knocked over before being turned off. Outside the editor the ragdolls are then
	/// recreated.
	/// </summary>
	public virtual void prepareForFirstShot (){
		tries = 0;
		
		CannonballRagdollControl ragdollControl = null;
		
		for(var i=0; i<maxProjectilesAtOnce; i++){
			// für die Ragdolls gibt es dann getFreeRagdoll, hier muss nur noch einmal checkFree true gesetzt werden für alle
			
			isProjectileFreeList[i] = true;
			isRagdollFreeList[i] = true;
			
			
			if(projectiles[i]){
				projectiles[i].gameObject.SetActiveRecursively(false);
			}
			
			
			if(!inLevelEditor){
				if(gameControllerThisChallenge.focussedProjectile){
					Destroy(gameControllerThisChallenge.focussedProjectile.gameObject);
				}
				
				if(ragdollReplacements[i]){
					Destroy(ragdollReplacements[i].gameObject);
				}
			}
		
			
			if(ragdollReplacements[i]){
				ragdollControl = ragdollReplacements[i].GetComponent(typeof(CannonballRagdollControl)) as CannonballRagdollControl;
				
				// Only ragdolls still active have touched the level, so only they trigger the
				// reset.
				if(ragdollControl && ragdollReplacements[i].active){
					ragdollControl.StartCoroutine_Auto(ragdollControl.resetLevelObjectsOnLevelReload(true));  // we need this to reposition towers and stuff when pausing the game
				}
	
				setRagdollActiveRecursively(ragdollReplacements[i].gameObject, false);
			}
			
		}
		
		if(!inLevelEditor){
			setupProjectilesAndRagdollReplacements();
		}
		
		
	// With a single projectile no ragdoll pool is used, so the one attached to the projectile is
	// moved away by hand.
	if(maxProjectilesAtOnce==1){
	// wir brauchen hier bei nur einem projektil noch die entsprechende neuinitialisierung der ragdollpositionen

	var bobControl = (instantiatedProjectile.gameObject.GetComponent("BobCannonBallProjectileControl") as BobCannonBallProjectileControl);

		
		bobControl.ragdollReplacement.transform.position = new Vector3(1000, 1000, 1000);
	
		}
		
	}
	
	
	public virtual void setReadyAfterSceneLoadBoolean (bool val  ){
		readyAfterSceneLoad = val;
	}
	
	
	/// <summary>
	/// Restarts the shot-effect timer, shows the pre-shot figure again and lets aiming resume.
	/// </summary>
	public virtual void prepareForNextShot (){
		shootOffsetTime = Time.time;
		
		bobAnimatedPreShootVersion.SetActiveRecursively(true);
		
		playerHasTriggeredFire = false;
	}
	
	/// <summary>
	/// Runs through Invoke from Start. Outside cannonball mode it switches the controller to the
	/// editor one.
	/// </summary>
	public virtual void setReadyAfterSceneLoad (){
		if(!inNonEditorCannonballMode){
			gameControllerThisChallenge = EditorCannonball.GetInstance() as BaseClassGameController;
		}
		
		if(!bulletOffsetMarker){
			bulletOffsetMarker = gameObject;
		}
		
		readyAfterSceneLoad = true;
	}
	
	private float shootOffsetTime = -1;
	
	public virtual void Update (){
		
		if(maxProjectilesAtOnce>1){
			// The shot effect stays visible for 0.5 s after a multi-shot fire.
			if(shootOffsetTime != 0 && Time.time > (shootOffsetTime + 0.5f) && shotEffectGO){
				shotEffectGO.SetActiveRecursively(false);
			}
		}
		
		
		if(playerHasTriggeredFire && readyAfterSceneLoad && gameControllerThisChallenge.playing && !Blackbox.gameStateGameIsPaused && !Blackbox.gameStateShouldShowInstructionMenu ){
			
			// In the editor the cannon re-arms 0.4 s after a shot, which allows rapid repeated
			// fire.
			if(Time.time > (shootOffsetTime + 0.4f)){
				
				if(inLevelEditor){
					prepareForNextShot();
				}

			}

		}
		
		
		if(gameControllerThisChallenge && gameControllerThisChallenge.playing && !Blackbox.gameStateGameIsPaused && !Blackbox.gameStateShouldShowInstructionMenu ){
			
			if(!playerHasTriggeredFire){
				float pointerScreenY = 0;
				float powerPercentage = 0;
				Vector3 distanceToWobbleAround = Vector3.zero;
				Vector3 mouseTarget = Vector3.zero;
				
				if(!inLevelEditor){
					// Pointer positions within 60 px of the left edge leave the aim unchanged. The
					// screen y is held at 90 px or more so the barrel can't point too low.
					if(Input.mousePosition.x>60){
						
						pointerScreenY = Mathf.Max(90, Input.mousePosition.y);
						
						screenMousePosWithDepth = new Vector3(Input.mousePosition.x, pointerScreenY, myCam.WorldToScreenPoint(transform.position).z);
						
						
						mouseTarget = myCam.ScreenToWorldPoint(screenMousePosWithDepth);
						
						aimPoint = myCam.ScreenToWorldPoint(screenMousePosWithDepth);  // we need the transform to stop at this point
					
						// blocke um gegen die Wand zu zielen
						aimPoint.y = Mathf.Max(aimPoint.y, 0.1f);
						aimPoint.x = Mathf.Min(aimPoint.x, -0.1f);
						
						
						targetRotation = Quaternion.LookRotation(aimPoint, Vector3.left);  // in line mode we have to avoid jitter and unexpected rotations by using Vector3.left as a reference upDirection for the Quaternion
						
						transform.rotation = targetRotation;
						
						distanceToWobbleAround =  mouseTarget;
						distanceToWobbleAround.z = transform.position.z;
						
						
						// Power grows with pointer distance from the cannon in its own z plane.
						// For example, 10 units gives 50, and 20 units or more caps at 100.
						powerPercentage = Vector3.Distance(transform.position, distanceToWobbleAround)*5;
						powerPercentage = Mathf.Min(100, Mathf.Max(0, powerPercentage));
						
						// Stored inverted: 0 means full power, 100 means none.
						gameControllerThisChallenge.powUnfilledPercentage = 100 - powerPercentage;
					}
				}
				else{
					// A pointer at exactly the screen origin is treated as no input, and the
					// cannon drops to its resting rotation.
					if(Input.mousePosition.x>0 || Input.mousePosition.y > 0){
						
						pointerScreenY = Input.mousePosition.y;
						
						screenMousePosWithDepth = new Vector3(Input.mousePosition.x, pointerScreenY, myCam.WorldToScreenPoint(transform.position).z);
						
						
						mouseTarget = myCam.ScreenToWorldPoint(screenMousePosWithDepth);
						
						aimPoint = myCam.ScreenToWorldPoint(screenMousePosWithDepth);  // we need the transform to stop at this point
						
						Vector3 mouseAimDir = aimPoint-transform.position;
						Quaternion mouseAimQuat = Quaternion.LookRotation(mouseAimDir);
						
						transform.rotation =  mouseAimQuat;
					}
					else{
						transform.rotation =  new Quaternion(-0.5f,-0.5f,-0.5f,0.5f);
					}
					
					distanceToWobbleAround =  mouseTarget;
					distanceToWobbleAround.z = transform.position.z;
					
					powerPercentage = Vector3.Distance(transform.position, distanceToWobbleAround)*5;
					powerPercentage = Mathf.Min(100, Mathf.Max(-100, powerPercentage));
					// A distance is never negative, so the clamp at -100 and Abs leave the same 0
					// to 100 range as outside the editor.
					powerPercentage = Mathf.Abs(powerPercentage);
				}
				
				
				if(gameControllerThisChallenge){
					gameControllerThisChallenge.powUnfilledPercentage =  100 - powerPercentage;
				}
			}
		}
		else{ 
			//   !(gameControllerThisChallenge && gameControllerThisChallenge.playing )
			transform.rotation =  new Quaternion(-0.5f,-0.5f,-0.5f,0.5f);
		}


		// Fires on release, not press, so a touch or click that zoomed or pinched the view doesn't
		// count as a shot.
		if (readyAfterSceneLoad && Input.GetButtonUp("Fire1") && gameControllerThisChallenge && gameControllerThisChallenge.playing 
			&& !gameControllerThisChallenge.zoomedThisMouseDown && !gameControllerThisChallenge.pinchedThisMouseDown ) {
		  //  what happens when you lift your finger from the touchScreen

			Fire();		
		}

	}
	


	// we need to shoot in update because Update() is invoked some microseconds after
	// normal scripts reacting to the same trigger. so we have to set a more or less global
	// bool in the function and get the actual shot when update() checks for that bool
	// for example we need to do update for a touch event because of the "ding" sound happening with
	// a playing delay
	
	
	public virtual void Fire() {
		if(!inLevelEditor){
			// No more shots once the bullseye has been hit.
			if(gameControllerThisChallenge.bullseyeHit){
				// hack
				return;
			}
		}
		
		BobCannonBallProjectileControl bobControl = null;

		Vector3 velocityW; 
		float powerPercentage;
		float tiltBoost;
		float finalBoost;
		float totalBoost;
		
		GameObject focussedRagdoll = null;
		
		gameControllerThisChallenge.SetpreviousTryAimingPoint2D(Input.mousePosition);
		
		if(!inLevelEditor){   // if not in levelEditor (this is for the first shot)
			if(!playerHasTriggeredFire){   // if playerHasNOT ALREADY triggered FIRE this round
				tries ++;
				
				 playerHasTriggeredFire = true;   // needed for not triggering additional Fires in Update() for touch/Mouse Direction Update
				
				//      ->    we switch the game state to shootTheBallPhase in ball -> ballControl
				
				instantiatedProjectile = (Rigidbody)Instantiate(projectile, bulletOffsetMarker.transform.position, transform.localRotation);
				
				// Matches the flying projectile to the on-screen size of the pre-shot figure.
				instantiatedProjectile.gameObject.transform.localScale = bobAnimatedPreShootVersion.transform.lossyScale;
				
				instantiatedProjectile.transform.position = bulletOffsetMarker.transform.position;
				instantiatedProjectile.rotation = transform.localRotation;
				instantiatedProjectile.velocity = new Vector3(0,0,0);
				
				instantiatedProjectile.gameObject.transform.localScale = bobAnimatedPreShootVersion.transform.lossyScale;
				
				
				instantiatedProjectile.gameObject.SetActiveRecursively(true);
				
				// preventing a strange bug when shooting and rotating (which leads to a displacement in the physics engine) my ball was lifted off the ground of its
				// platform after hDoor opened
				instantiatedProjectile.rigidbody.Sleep();
				
				
				// shall we deprecate this and only use the inspector for wiring up the instance for better stabillity and script execution behavior?
				gameControllerThisChallenge.focussedProjectile = instantiatedProjectile.gameObject;  // necessary so that the gameController can check if bob has fallen a certain deepness and then reset him and stuff
				


				var powUnfilled = gameControllerThisChallenge.powUnfilledPercentage;
			
				globalGameController.StorePreviousAttemptPowSetting(powUnfilled);
				
				powerPercentage = 100- powUnfilled;
					
    				// Speed scales linearly up to initialSpeed. For example, powUnfilledPercentage
    				// 50 gives 50 / 100 * 27 = 13.5.
    				tiltBoost = powerPercentage/100 * initialSpeed;

    				
    				if(playingWithScrollingCameraMode){
    					cameraScrollingScript.SetTarget(instantiatedProjectile.gameObject.transform);
    					cameraScrollingScript.enabled = true;
    				}

			
				finalBoost = tiltBoost;
				totalBoost = finalBoost;
				
				velocityW = transform.forward * totalBoost;
				
				
				// we need to set it this way, because in the spring/swing mode, the initVelocity gets overwritten by ballControl
				if(maxProjectilesAtOnce>1){
					focussedRagdoll = getFreeRagdoll();
				}
				
				bobControl = (instantiatedProjectile.gameObject.GetComponent("BobCannonBallProjectileControl") as BobCannonBallProjectileControl);
				bobControl.inLevelEditor = inLevelEditor;
				if(maxProjectilesAtOnce>1){
					bobControl.ragdollReplacement = focussedRagdoll;
				}

				if(maxProjectilesAtOnce>1){
					setRagdollActiveRecursively(focussedRagdoll, true);
				}

				// The control script also keeps the start velocity, so it can apply it itself.
				bobControl.initVelocity = velocityW;
				
				   // this is the only way bulletGoUp works, setting velocities in fire didnt work(!!)
				instantiatedProjectile.velocity = velocityW;
				
				instantiatedProjectile.isKinematic = false;							 									// eable gravity and physics
				instantiatedProjectile.useGravity = true;
				

				bobAnimatedPreShootVersion.SetActiveRecursively(false);

				
				// let the game know we really broke free (die...) -> useful for doing a screenShake or somethin
				gameControllerThisChallenge.SetApplicationState(ApplicationState.bobFlyingPhase);
			}
		}
		else if( gameControllerThisChallenge && gameControllerThisChallenge.playing && !Blackbox.gameStateGameIsPaused && !Blackbox.gameStateShouldShowInstructionMenu && !playerHasTriggeredFire && gameControllerThisChallenge.wasPlayingInPreviousFrame ){
			// only in lvl editor. other-wise the menu buttons and the pause button are capped as tries as well
			

				// needed for showing the shotEffect in mutliProjectileMode
				if(maxProjectilesAtOnce>1 && shotEffectGO){
					shotEffectGO.SetActiveRecursively(true);
				}
			

				playerHasTriggeredFire = true;
				tries++;
				
				bobAnimatedPreShootVersion.SetActiveRecursively(false);
				
				// lvl editor behaviour, not in else cause we want the rest to be flexible
				if(maxProjectilesAtOnce>1){
					instantiatedProjectile = getFreeProjectile();
				}else{
					instantiatedProjectile = getFreeProjectile();
				}
				instantiatedProjectile.gameObject.SetActiveRecursively(true);
				// A pooled projectile still sits where it landed last time, so it has to be moved
				// back to the muzzle.
				instantiatedProjectile.transform.position = bulletOffsetMarker.transform.position;  // needed to reset to the initial position or it will shoot  a lot of times from the location where it landed before + the offset of this.bulletSpawn.position
				instantiatedProjectile.rotation = transform.localRotation;

			
				// preventing a strange bug when shooting and rotating (which leads to a displacement in the physics engine) my ball was lifted off the ground of its
				// platform after hDoor opened
				instantiatedProjectile.rigidbody.Sleep();
				

				// A reused projectile would otherwise hit the barrel as it spawns.
				Physics.IgnoreCollision(instantiatedProjectile.collider , colliderCannonBarrel);


				bobControl = (instantiatedProjectile.gameObject.GetComponent("BobCannonBallProjectileControl") as BobCannonBallProjectileControl);
				bobControl.inLevelEditor = inLevelEditor;
				
				if(maxProjectilesAtOnce>1){
					focussedRagdoll = getFreeRagdoll();
					bobControl.ragdollReplacement = focussedRagdoll;
				}

				instantiatedProjectile.gameObject.transform.localScale = bobAnimatedPreShootVersion.transform.lossyScale;
				


				var powUnfilled = gameControllerThisChallenge.powUnfilledPercentage;
				
					if(maxProjectilesAtOnce>1){
						setRagdollActiveRecursively(focussedRagdoll, true);
					}
					
					powerPercentage = 100- powUnfilled;
					
    				// The editor enforces a minimum speed of 10. Below a power factor of about 37
    				// every shot uses that floor.
    				tiltBoost = Mathf.Max(10,powerPercentage/100 * initialSpeed);

    				
    				if(playingWithScrollingCameraMode){
    					cameraScrollingScript.SetTarget(instantiatedProjectile.gameObject.transform);
    					cameraScrollingScript.enabled = true;
    				}
					

				finalBoost = tiltBoost;
				totalBoost = finalBoost;

				velocityW = transform.forward * totalBoost;
				

				// The same timestamp drives both the projectile's timer and the shot-effect and
				// re-arm delays in Update.
				bobControl.shootOffsetTime = shootOffsetTime = Time.time;


				bobControl.initVelocity = velocityW;
				
				instantiatedProjectile.velocity = velocityW;				   // this is the only way bulletGoUp works, setting velocities in fire didnt work(!!)
				
				instantiatedProjectile.isKinematic = false;							 									// eable gravity and physics
				instantiatedProjectile.useGravity = true;
				
				
				// let the game know we really broke free (die...) -> useful for doing a screenShake or somethin
				if(!inLevelEditor){
					gameControllerThisChallenge.SetApplicationState(ApplicationState.bobFlyingPhase);
				}
	  		
		}
		
	}
}
