/*
 * Lets the player drag scene objects before a vehicle run, then drives the chosen vehicle. In edit
 * mode a click picks an object by raycast and moves it with the cursor. "GO FOR IT" switches to
 * play mode, which holds the accelerator for 100 seconds. Play mode also shows the speed and
 * offers a Reset that reloads the scene. Start selects vehicles[0] and caches its CarController,
 * which Update drives each frame. Points count only in play mode.
 */
using UnityEngine;

public class VehicleLaunchPlaneDrag : MonoBehaviour {

	public GameObject[] vehicles;
	public StandardGUI guiController;

	private GameController globalGameController = null;
	
	public int chosenVehicleIndex;
	
	private int points = 0;
	
	private GameObject chosenVehicleGO;
	private CarController chosenVehiclesCarController;

	/// <summary>
	/// Play mode is one-way: only a scene reload returns to edit mode.
	/// </summary>
	private bool isInEditMode = true;
	private bool shouldAccelerateVehicle = false;

	public CameraCTRLVelsaVex viewSwitcher;

	//---------------------------------------

	private bool rayHitted = false;
	private Transform ghostObject = null;
	
	public Camera myCam = null;
	
	private Vector3 initTargetPosition;
    private Vector3 initPosition; 

	//---------------------------------------


	public void enableCurrentVehicleGO(){
		chosenVehicleGO.SetActiveRecursively(true);
	}
	
	public void setChosenVehicleGO(int index){
		chosenVehicleIndex = index;
		chosenVehicleGO = vehicles[chosenVehicleIndex];
		chosenVehiclesCarController = chosenVehicleGO.GetComponent(typeof(CarController)) as CarController;
	}
	
	public void Start(){
		guiController = FindObjectOfType(typeof(StandardGUI)) as StandardGUI;
		globalGameController = GameController.GetInstance();
		points = 0;
		Physics.gravity = new Vector3(0, -9.81f, 0);
		setChosenVehicleGO(0);
	}

	public void addPoint(int addValue){
		if(!isInEditMode){
			points += addValue;
			if(globalGameController){
				globalGameController.totalScoreThisChallenge = points;
			}
		}
	}

	public void Update(){

		if(!isInEditMode){ // play Mode
			if(shouldAccelerateVehicle){
				chosenVehiclesCarController.accelKey = true;
			}else{
				chosenVehiclesCarController.accelKey = false;
			}
			return;
		}
		// Edit Mode

		if(Input.GetButtonDown ("Fire1")){
			rayHitted = false;
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
			// The mask hits every layer except 18.
			int layerMask = 1<<18;
			layerMask = ~layerMask;
			if (Physics.Raycast(ray,out hit,1000,layerMask)) {
				rayHitted = true;
				ghostObject = hit.collider.gameObject.transform;
			}
			
			if(rayHitted && ghostObject){
				
				Vector3 initMouse = Input.mousePosition;  
		        // The depth of minus the camera's z puts the point on the world plane z = 0 when
		        // the camera faces along +z.
		        initMouse.z = -Camera.main.transform.position.z;  
		        initMouse = Camera.main.ScreenToWorldPoint(initMouse); 
		        initPosition = initMouse;  
		        
				initTargetPosition = ghostObject.transform.position;
			}
		}
		
		if(Input.GetButton ("Fire1") && ghostObject){

			Vector3 currentMouse = Input.mousePosition;
            currentMouse.z = -Camera.main.transform.position.z;
            currentMouse = Camera.main.ScreenToWorldPoint(currentMouse);
            Vector3 currentPosition = currentMouse;

            Vector3 offset = currentPosition - initPosition;

         	// The object moves by the cursor's world offset since the press, so it does not jump
         	// to the cursor. For example, a press at (2,3,0) on an object at (5,5,0), followed by
         	// a move to (4,3,0), places the object at (7,5,0).
         	ghostObject.transform.position = initTargetPosition + offset;
		}
		
		if(Input.GetButtonUp ("Fire1")){
			ghostObject = null;
		}
	}

	public void disableVehicleAcceleration(){
		shouldAccelerateVehicle = false;
	}
	
	public void setIsInEditMode(bool shouldBe){
		isInEditMode = shouldBe;
		if(!isInEditMode){
			shouldAccelerateVehicle = true;
			// Invoke counts scaled game time, so acceleration stops after 100 game seconds.
			Invoke("disableVehicleAcceleration", 100);
		}
	}
	
	public void OnGUI(){
		if(guiController){
			GUI.skin = GUI.skin = guiController.mySkin;
		}

		if(GUI.Button(new Rect(Screen.width - 100,Screen.height-140,80,60), "Cam")){
			viewSwitcher.setNextView();
		}

		if(isInEditMode){
			if (GUI.Button(new Rect(Screen.width - 200,Screen.height-80,180,60), "GO FOR IT")){
	        	setIsInEditMode(false);
	        }
	        return;
		}

		// play mode
		if(shouldAccelerateVehicle){
				// Metres per second times 3.6 gives km/h, so 10 m/s shows as 36.
				GUI.Label(new Rect(0, 60, 110, 200), "km/h: "+Mathf.Floor(chosenVehicleGO.rigidbody.velocity.magnitude*3.6f));
		}
        if (GUI.Button(new Rect(Screen.width - 200,Screen.height-80,180,60), "Reset")){
        	// Cancelling first keeps the pending call from firing during the reload.
        	CancelInvoke("disableVehicleAcceleration");
		    Application.LoadLevel(Application.loadedLevel);
        }
	}
}
