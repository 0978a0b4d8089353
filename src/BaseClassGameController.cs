using UnityEngine;


[System.Serializable]
public class BaseClassGameController : MonoBehaviour {  // most of this code gets used from the gameControllerShoot (meaning its there mostly for public references which includes the menu code)
	
	private static BaseClassGameController instance;
	
	
	[HideInInspector]
	public bool scoreAlreadySubmitted;  // needed so we only submit one score
	
	[HideInInspector]
	public bool zoomedThisMouseDown;  // workaround for not triggering the fire by the zooming touches on your mac while in editor (we need this too, because of the delay of sendMessage)
	
	[HideInInspector]
	public bool pinchedThisMouseDown;  // same as above, except for android
	
	
	public ApplicationState applicationState = ApplicationState.preShootInitPhase;
	/// <summary>
	/// Inverted power: 100 means no power and 0 means full power. AimGun writes it and reads it
	/// back when firing.
	/// </summary>
	public float powUnfilledPercentage = 100f;
	
	
	public GameObject cannonballRagdollReplacementRootGO;  // we need this when resetting the towers and stuff
	

	/// <summary>
	/// Finds the controller lazily and caches it. If none is found it logs an error and returns
	/// null, and it searches again on the next call.
	/// </summary>
	public static BaseClassGameController GetInstance() {
		if (!instance) {
			// first the bowlingGameController, if available
			instance = FindObjectOfType(typeof(BaseClassGameController)) as BaseClassGameController;
			
			if (!instance){
				Debug.LogError ("There needs to be one active BaseClassGameController script on a GameObject in your scene.");
			}
		}
		return instance; 
	}
	
	public bool bullseyeHit = false; 	//  bool for reseting () and others to stop score increase
	
	
	public bool playing = false;  // important for blocking some stuff, for example in decreaseTimer()
	
	
	public bool shouldDisplayTopHud;  // needed for bg design images we want without hud overlay. just set to false. could be usefull for a iphone library too, really
	
	
	public GameObject focussedProjectile;  // used for keeping track of the projectile, so we can simulate gravity by lowering its velocity after its off the canon when playing one of the bowling games
	
	
	public int currentLevel;  // the level that we are going to be playing
	
	public Vector3 previousTryAimingPoint3D;  // used for touch cannon scenes
	
	/// <summary>
	/// AimGun's editor firing only accepts a shot when this is true, so a click that started play
	/// is not taken as a shot.
	/// </summary>
	public bool wasPlayingInPreviousFrame = false;  // needed for some input checks
	
	public bool gameIsPaused = false;  // unity feature which we can enable when in catapult usingGui challenges or the levelEditor

	
	[HideInInspector]
	public GameObject target;  // the target the bullet will most probably collide into (not precision, but chance)
	
	
	/// <summary>
	/// The value passed here is not stored.
	/// </summary>
	public virtual void  SetpreviousTryAimingPoint2D ( Vector2 aimingPoint  ){
		
		Vector3 intermedVector3 = aimingPoint;
	}
	
	public virtual void  SetpreviousTryAimingPoint3D ( Vector3 aimingPoint ){
		previousTryAimingPoint3D = aimingPoint;
	}
	
	
	public bool alreadyTriggeredSwitchToNextScene = false;  // needed for switchToNextScene due to race conditions

	
	/// <summary>
	/// Does nothing unless a derived controller overrides it.
	/// </summary>
	public virtual void  SetApplicationState ( ApplicationState newState  ){}
	
	
	public bool shouldShowLoadingTexture = false;
	
	
	public virtual void  OnCrateHit ( int result  ){}
	
	
	public virtual void  OnBullseyeHit ( int result  ){}
	
	
	public virtual void  handleDrawingQuitSubmitScoreButton (){}
	
	
	public virtual void  onResetButtonPressed (){}
	
	
	public virtual void  OnSceneEnabled (){
		Debug.Log("OnSceneEnabled in BaseClassGameController");
	}

	public virtual void  OnSceneDisabled (){
	}

	
	/// <summary>
	/// Turns off this controller's whole GameObject tree, including its children.
	/// </summary>
	public virtual void  hideModeAssets (){
		
		gameObject.SetActiveRecursively(false);
		
	}
	
	public virtual void  disableComponents (){}

	// Unity messages and the hooks that the mode controllers override.
	public virtual void Awake (){}
	public virtual void Start (){}
	public virtual void Update (){}
	public virtual void OnGUI (){}
	public virtual void OnEnable (){}
	public virtual Rect MultiplyRectBy ( Rect myRect, float factor ){ return new Rect(myRect.x * factor, myRect.y * factor, myRect.width * factor, myRect.height * factor); }
	public virtual void DidPause ( bool pause ){}
	public virtual void initRetry (){}
	public virtual void UpdateBobsTravelledDistance ( float distanceNum ){}
	public virtual void reloadLevelForNextTry (){}
	public virtual void OnNextTryOrLevelTriggered (){}
	public virtual void StorePreviousAttemptPowSetting ( float powUnfilledPercentageOnFireMoment ){}
	public virtual void getPlayerVarsFromGlobalGameController (){}
	public virtual System.Collections.IEnumerator OnCameraReachedTargetViewPosition (){ yield break; }
	public virtual void OnAfterCurrentAttemptHasEnded (){}
	public virtual void OnQueuedPointTriggerHit ( int result, string resultMessage, bool isACountedMandatoryGoalTrigger, int myIndex ){}
	public virtual void OnRingHit ( int result, string resultMessage, bool isACountedMandatoryGoalTrigger ){}
	public virtual void enablePauseButton (){}
	public virtual void disablePauseButton (){}
	public virtual void disableIngameGUIElements (){}
	public virtual void writeTextWithOutline ( string textToWrite, Rect posRec ){}
	public virtual void writeTextWithOutlineRedLabelVersion ( string textToWrite, Rect posRec ){}
	public virtual void clearMessageDisplayerMessages (){}
	public virtual void triggerNextLevel (){}
	public virtual void drawLevelCompletedGUI (){}
	public virtual void switchToStart (){}
	public virtual void drawAllLevelsCompletedGUI (){}
	public virtual void drawCreditLostGUI (){}
	public virtual void handleDrawingSubmitScoreButton (){}
	public virtual void drawAllCreditsLostGUI (){}
	public virtual void DisplayMessage ( object message ){}
	public virtual void DeleteOldestMessage (){}
	public virtual void UpdateDisplay (){}
	public virtual void onSceneChange (){}
	public virtual ApplicationState GetApplicationState (){ return applicationState; }
	public virtual void onHomerun (){}

}
