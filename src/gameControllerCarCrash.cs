/*
 * Runs a car-crash scene in two phases. In edit mode the player drags scene objects with the
 * mouse, and the chosen vehicle is made kinematic two seconds after Start. "GO FOR IT" calls
 * setIsInEditMode(false), which releases the vehicle and may auto-accelerate it. The OnGUI screen
 * then shows speed, an optional fuel bar and a Reset button that reloads the level. addPoint only
 * counts outside edit mode and mirrors the total to the GameController.
 */
using UnityEngine;

public class gameControllerCarCrash : MonoBehaviour {
	
	/// <summary>
	/// Built in Start and doubled on retina; OnGUI recomputes the button positions every frame.
	/// </summary>
	Rect kmhLabelRect, goForItButtonRect, camButtonRect;
	int targetY = 5;
	
	public GameObject[] vehicles;
	
	public StandardGUI guiController;
	private GameController globalGameController;
	
	public int chosenVehicleIndex;
	
	private int points;
	
	private GameObject chosenVehicleGO;
	private CarController chosenVehiclesCarController;
	private bool isInEditMode = true;
	
	private bool shouldAccelerateVehicle;
		
	public CameraCTRLVelsaVex viewSwitcher;
	
	public GUISkin mainSkin;
	
	private bool rayHitted = false; 
	private Transform ghostObject;
	
	public Camera myCam;
	private Vector3 initTargetPosition;
	private Vector3 initPosition;
	
	public bool shouldAllowPlayerVehicleControlInSimRunningMode = false;
	
	/// <summary>
	/// Fuel as a 0..1 fraction; it drains in drawFuelBar and also scales the bar width.
	/// </summary>
	public float fuelCount = 1;
	public Texture2D fuelbarForegroundTexture;
	public Texture2D fuelbarBackgroundTexture;
	public Texture2D fuelbarFillTexture;
	public bool fuelbarShouldBeOnRightSide = false;
	
	public void enableCurrentVehicleGO () {
		chosenVehicleGO.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// index must be valid for vehicles, otherwise the array access throws.
	/// </summary>
	public void setChosenVehicleGO (int index) {
		chosenVehicleIndex = index;
		chosenVehicleGO = vehicles[chosenVehicleIndex];
		chosenVehiclesCarController = chosenVehicleGO.GetComponent(typeof(CarController)) as CarController;
	}
	
	/// <summary>
	/// Rect is a struct, so the caller's copy is untouched; (5,5,110,40) times 2 gives
	/// (10,10,220,80).
	/// </summary>
	public Rect MultiplyRectBy (Rect myRect, float factor) {
		myRect.x = myRect.x  * factor;
		myRect.y = myRect.y * factor;
		myRect.width = myRect.width * factor;
		myRect.height = myRect.height * factor;
		return myRect;
	}
	
	public void Start () {
		useGUILayout = false;
		
		kmhLabelRect = new Rect(5, targetY, 110, 40);
		goForItButtonRect = new Rect(Screen.width - 185, Screen.height - 65, 180, 60);
		camButtonRect = new Rect(Screen.width - 85, Screen.height - 120, 80, 60);
		
		
		if(Blackbox.retinaDevice)
		{
			kmhLabelRect = MultiplyRectBy(kmhLabelRect, 2.0f);
			goForItButtonRect = MultiplyRectBy(goForItButtonRect, 2.0f);
			camButtonRect = MultiplyRectBy(camButtonRect, 2.0f);
		}
	
		useGUILayout = false;
		guiController = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
		globalGameController = GameController.GetInstance();
		points = 0;
		
		Physics.gravity = new Vector3(0, -9.81f, 0);
		
		setChosenVehicleGO(0);
		
		// Freezes the vehicle after 2 seconds unless the simulation started first; setIsInEditMode
		// cancels this call.
		Invoke ("setChosenVehicleKinematic", 2);
	}
	
	public void addPoint (int addValue) {
		if(!isInEditMode )
		{
			points += addValue;
			if(globalGameController)
				globalGameController.totalScoreThisChallenge = points;
		}
	}
	
	
	public void Update () {
		
		if(!isInEditMode)
		{
			// Re-asserts accelKey each frame until disableVehicleAcceleration or an empty tank
			// clears the flag.
			if (shouldAccelerateVehicle) {
				chosenVehiclesCarController.accelKey = true;
			}
			return;
		}
		
		if(Input.GetButtonDown("Fire1") )
		{
				bool rayHit = false;
			RaycastHit hit;
			// Picks with the first camera in allCameras, while the drag plane below uses
			// Camera.main.
			Ray ray = Camera.allCameras[0].ScreenPointToRay (Input.mousePosition);
			int layerMask;
			// Objects on layer 18 cannot be picked.
			layerMask = 1 << 18; 
			layerMask = ~layerMask; 
			
			if (Physics.Raycast (ray, out hit, 1000 , layerMask))
			{
				rayHit = true;
				
				// A ColliderRootTransformInfo redirects the drag to its container transform, so
				// the whole assembly moves instead of one collider.
				ColliderRootTransformInfo colliderRootTransformInfo = hit.collider.gameObject.GetComponent(typeof(ColliderRootTransformInfo)) as ColliderRootTransformInfo;
				if(colliderRootTransformInfo)
					ghostObject = colliderRootTransformInfo.mainContainerTransform;
				else
					ghostObject = hit.collider.gameObject.transform ;
			}
			if(rayHit && ghostObject)
			{
				Vector3 mousePos = Input.mousePosition;
				mousePos.z = - Camera.main.transform.position.z;	
				// The world origin in camera space; the drag plane sits 0.5 units nearer the
				// camera than the origin's depth.
				var locTargetCam= Camera.main.transform.InverseTransformPoint(0, 0, 0);
						
				mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, locTargetCam.z - 0.5f));
							
				// Start pointer and object positions are stored so later frames move the object by
				// the pointer's offset, not onto the pointer.
				initPosition = mousePos;
				initTargetPosition = ghostObject.transform.position;
			}
		}
		if(Input.GetButton("Fire1") && ghostObject)
		{
			Vector3 mousePos2 = Input.mousePosition;
			mousePos2.z = - Camera.main.transform.position.z;	
			var locTargetCam2= Camera.main.transform.InverseTransformPoint(0, 0, 0);
						
			mousePos2 = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, locTargetCam2.z - 0.5f));
			Vector3 finalPosition = mousePos2;
			
			var diffVec = finalPosition -initPosition;
			
			ghostObject.transform.position = initTargetPosition + diffVec;
		}
		
		// Releasing the button ends the drag.
		if(Input.GetButtonUp("Fire1"))
		ghostObject = null;		
	}	
	
	public void setChosenVehicleKinematic () {
		if(isInEditMode)
		{
			chosenVehicleGO.rigidbody.isKinematic = true;
		}
	}
	
	public void disableVehicleAcceleration () {
		shouldAccelerateVehicle = false;
	}
	
	/// <summary>
	/// Leaving edit mode applies the manual-control choice and cancels the pending freeze. It also
	/// makes the vehicle dynamic and auto-accelerates unless manual control is on, stopping after
	/// 100 seconds.
	/// </summary>
	public void setIsInEditMode (bool shouldBe) {
		isInEditMode = shouldBe;
		
		if(!isInEditMode)
		{
			chosenVehiclesCarController.allowPlayerKeyControl = shouldAllowPlayerVehicleControlInSimRunningMode;
			
			ghostObject = null;
			CancelInvoke ("setChosenVehicleKinematic");
			chosenVehicleGO.rigidbody.isKinematic = false;
			
			if(!shouldAllowPlayerVehicleControlInSimRunningMode)
				shouldAccelerateVehicle = true;
			
			Invoke ("disableVehicleAcceleration", 100);
		}
	}
	
	public void drawFuelBar () {
		// Deduce fuel based on accel and brake
		bool keyDeduction = true;
		// Accelerating drains 0.025 per second, so a full tank lasts 40 seconds; braking as well
		// adds 0.0125, emptying it in about 26.7 seconds.
		if(chosenVehiclesCarController.accelKey == keyDeduction)
			fuelCount -= 0.025f * Time.deltaTime;
		if(chosenVehiclesCarController.brakeKey)
			fuelCount -= 0.0125f * Time.deltaTime;
		
		// Clamped at zero; an empty tank also stops auto-acceleration and player control.
		fuelCount = Mathf.Max(0, fuelCount);
		if(fuelCount <= 0) {
			shouldAccelerateVehicle = false;
			chosenVehiclesCarController.allowPlayerKeyControl = false;
		}	
		
		// Draw the label
		GUI.Label (new Rect (5, 5, 155, 35), "Fuel ", GUI.skin.GetStyle("smallerLabelAlignedLeft"));
		
		// Draw the background
		Rect barRect = new Rect (50, 14, 100, fuelbarBackgroundTexture.height);
		// Mirrored to the right edge: on an 800-wide screen x becomes 750 and the width -100, so
		// the bar spans 650..750.
		if(fuelbarShouldBeOnRightSide)
		{
			barRect.x = Screen.width - barRect.x;
			barRect.width = -barRect.width;
		}
		
		GUI.DrawTexture(barRect, fuelbarBackgroundTexture);
		
		// Draw the filling
		barRect.width = barRect.width * fuelCount;
		// The fill colour is sampled from the fill texture at u = fuelCount, so it shifts as fuel
		// drops.
		GUI.color = fuelbarFillTexture.GetPixelBilinear(fuelCount, .5f);
		GUI.DrawTexture(barRect, fuelbarForegroundTexture);
		
		// restore color
		GUI.color = Color.white;
	}
	
	public void OnGUI () {
		// No GUI while a scene switch is pending, time is stopped, the game is paused or
		// instructions are shown.
		if(Blackbox.gameStateSceneSwitchTriggered || Time.timeScale == 0 || Blackbox.gameStateGameIsPaused || Blackbox.gameStateShouldShowInstructionMenu) {
			return;
		}
		
		if(guiController)
			GUI.skin = GUI.skin = guiController.mySkin;
		else
			GUI.skin = mainSkin;
		
		camButtonRect.x = Screen.width - (10 + camButtonRect.width);
		// Stacks the Cam button above the main button, 10 pixels from the right and bottom edges.
		camButtonRect.y = Screen.height - (10 + camButtonRect.height + goForItButtonRect.height );
		if( GUI.Button( camButtonRect , "Cam" ) )
			viewSwitcher.setNextView();
				
		if(isInEditMode)
		{
			
			if(!Blackbox.isRunningOnMobile)
			{
				GUI.Label (new Rect (Screen.width - 510, Screen.height - 59, 290, 30), "      manual vehicle control during sim", GUI.skin.GetStyle("smallerLabel"));
				// Offered only off mobile; elsewhere the flag keeps its Inspector value.
				shouldAllowPlayerVehicleControlInSimRunningMode = GUI.Toggle(new Rect (Screen.width - 510 +3, Screen.height - 56, 290, 60), shouldAllowPlayerVehicleControlInSimRunningMode, "");
			}
			
			goForItButtonRect.x = Screen.width - (10 + goForItButtonRect.width);
			goForItButtonRect.y = Screen.height - (10 + goForItButtonRect.height);
			if( GUI.Button (goForItButtonRect, "GO FOR IT" ) )
				setIsInEditMode(false);
		}
		else
		{
			targetY = 5;
			
			if(shouldAllowPlayerVehicleControlInSimRunningMode)
				targetY = 45;
			
			kmhLabelRect.x = 50;
			kmhLabelRect.y = 10;
			// Converts m/s to km/h and floors it: 12.5 m/s shows 45.
			GUI.Label (kmhLabelRect, "km/h: " + Mathf.Floor(chosenVehicleGO.rigidbody.velocity.magnitude * 3.6f));
			
			if(shouldAllowPlayerVehicleControlInSimRunningMode ) {
				drawFuelBar();
				if(fuelCount > 0)
					GUI.Label (new Rect (5, Screen.height- 45, 400, 40), "Use arrow keys to control vehicle");
			}
							
			goForItButtonRect.x = Screen.width - (10 + goForItButtonRect.width);
			goForItButtonRect.y = Screen.height - (10 + goForItButtonRect.height);
			if( GUI.Button(goForItButtonRect, "Reset") )
			{
				// Pending invokes are cancelled before reloading the current scene.
				CancelInvoke("disableVehicleAcceleration");
				CancelInvoke("setChosenVehicleKinematic");
				Application.LoadLevel(Application.loadedLevel);
			}
				
		}
				
	}
	
}
