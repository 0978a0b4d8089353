using UnityEngine;
using System.Collections;	//needed for IEnumerator

[System.Serializable]
public class CameraControl : MonoBehaviour {
	
	//these originX variables are mainly for use in the LevelEditor cameracontrol
	private float originXInOnPressMoment;
	private float originYInOnPressMoment;
	private bool disableScrolling;
	public float zoomSpeed = 80;

	private float dragSpeed = 1; // fairly sensitive - tweak this for editor camera movement
	
	public Camera myCam;
	public EditorCannonball editorCannonal;
	
	private Vector2 mouseButton2DownPoint;
	private Vector2 prevFrameMousePosition;
	
	public bool gameIsPaused;
	public virtual void DidPause (bool paused){
		gameIsPaused = paused;
	} 
	
	public virtual void  Awake (){
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) disableScrolling = true;	// web player
	}
	
	public virtual void  Start (){
	}
	
	public virtual void  Update (){
		
		//IMPORTANT -- DISABLE ALL CAMERA CONTROLS when help is on, beacuse it's displayed as a scene
		
		if(editorCannonal.currentAction != "help"){
			if (Input.GetButtonDown("Fire1")) {
				Vector3 mposi = myCam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
				// Snapshots are taken at the moment of pressing. The -1000 sentinel blocks
				// dragging on the press frame, because the real mouse position only replaces it at
				// the end of Update.
				originXInOnPressMoment = transform.position.x - mposi.x; //restore o3bject's X when mouse button is down
				originYInOnPressMoment = transform.position.y + mposi.y;	//how far the mouse is from the current camera origin    MADE POSITIVE :)
				prevFrameMousePosition = new Vector2(-1000,-1000);	//this is a really dumb way of preventing sudden jumps but whatevs
				mouseButton2DownPoint = Input.mousePosition;   //global mouse position 
			}
			
			//allow horizontal camera control from keyboard (w,a,s,d and arrows)
			float cameraVert = Input.GetAxis ("Vertical");
			float cameraHorz = 0;
			cameraHorz = -Input.GetAxis ("Horizontal");

			if(cameraVert != 0){
				// Unscaled time keeps keyboard panning at the same speed while the game is slowed or
				// paused.
				transform.Translate(Vector3.up * cameraVert * 5 * Time.unscaledDeltaTime);
			}
			if(cameraHorz != 0){
				transform.Translate(Vector3.right * cameraHorz * 5 * Time.unscaledDeltaTime);
			}
			
			// OTHERWISE CONTROL BY MOUSE WHEEL
	// ZOOM ZOOM ZOOM ZOOM - NEED TO BE AWARE OF THE ORTHOGRAPHIC / PERSPECTIVE HERE	
			if(myCam.orthographic){
				myCam.orthographicSize = myCam.orthographicSize +Input.GetAxis("Mouse ScrollWheel") * -zoomSpeed * Time.deltaTime;
				// Orthographic size is kept between 2 and 15; the perspective z is kept between 4
				// and 64.
				myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, 2.0f, 15);
			}else{
				//go in and out by changing the Z-axis
				Vector3 wheelPos = myCam.transform.position;
				wheelPos.z = wheelPos.z + Input.GetAxis("Mouse ScrollWheel") * -zoomSpeed * Time.deltaTime;
				wheelPos.z = Mathf.Max(wheelPos.z, 4);
				wheelPos.z = Mathf.Min(wheelPos.z, 64);
				myCam.transform.position = wheelPos;
			}
		
			if(Input.GetKey(KeyCode.Plus) || Input.GetKey(KeyCode.KeypadPlus)){
				if(myCam.orthographic){
					myCam.orthographicSize = myCam.orthographicSize - .225f;
					myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, 2.0f, 15);
				}else{
					Vector3 zoomInPos = myCam.transform.position;
					zoomInPos.z = zoomInPos.z - .225f;
					zoomInPos.z = Mathf.Max(zoomInPos.z, 4);
					zoomInPos.z = Mathf.Min(zoomInPos.z, 64);
					myCam.transform.position = zoomInPos;
				}
			}
			if(Input.GetKey(KeyCode.Minus) || Input.GetKey(KeyCode.KeypadMinus)){
				if(myCam.orthographic){
					myCam.orthographicSize = myCam.orthographicSize + .225f;
					myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, 2.0f, 15);
				}else{
					Vector3 zoomOutPos = myCam.transform.position;
					zoomOutPos.z = zoomOutPos.z + .225f;
					zoomOutPos.z = Mathf.Max(zoomOutPos.z, 4);
					zoomOutPos.z = Mathf.Min(zoomOutPos.z, 64);
					myCam.transform.position = zoomOutPos;
				}
			}
			
			//CONTROL WITH TOUCH
			//CLICK AND DRAG WITH MOUSE
			
			//if there are no touches, there is no pinching right now
			if(Input.touchCount <= 1){
				editorCannonal.isPinchingRightNow = false;
			}
			// This unconditional reset makes the check above redundant. Below, only two touches
			// set the flag again.
			editorCannonal.isPinchingRightNow = false;//am making this camera zoom on one finger now, not pinch, so the editorcannonball can always shoot
			if(Input.touchCount == 2){
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);
				Vector2 touchOneMinusTouchZero = touchZero.position - touchOne.position;
				// Pinching counts only when the fingers are apart on both axes, more than 9 on one
				// and 5 on the other, so a near-straight pair of touches can still shoot.
				if(Mathf.Abs(touchOneMinusTouchZero.x) > 9 && Mathf.Abs(touchOneMinusTouchZero.y) > 5 || Mathf.Abs(touchOneMinusTouchZero.y) > 8 && Mathf.Abs(touchOneMinusTouchZero.x) > 5){
					//we use >9 on the axis past which pinching would occur so he can easily shoot during a slight pinch
					editorCannonal.isPinchingRightNow = true;
				}else editorCannonal.isPinchingRightNow = false;
				// this is all about finding distance between two touches
				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				Vector2 touchDeltaMag = touchOneMinusTouchZero;
				// A positive value means the fingers moved apart, which zooms in. Every 20 px of
				// spread change shifts zoom by 1.
				float deltaMagnitudeDiff = touchDeltaMag.magnitude - prevTouchDeltaMag;
				if(myCam.orthographic){
					myCam.orthographicSize = myCam.orthographicSize + -(deltaMagnitudeDiff / 20);
				}else{
					Vector3 pinchPos = myCam.transform.position;
					pinchPos.z = pinchPos.z + -(deltaMagnitudeDiff / 20);
					pinchPos.z = Mathf.Clamp(pinchPos.z, 4, 64);
					myCam.transform.position = pinchPos;
				}
				if(myCam.orthographic){
					myCam.orthographicSize = Mathf.Clamp(myCam.orthographicSize, 2.0f, 15);
				}else{//clamp it
					Vector3 pinchClampPos = myCam.transform.position;
					pinchClampPos.z = Mathf.Clamp(pinchClampPos.z, 4, 64);
					myCam.transform.position = pinchClampPos;
				}
			}
			
			/////////////////////////////////////////////
			//MOVE IT AROUND WITH MOUSE 
			bool clickedOnASprite = false;
			RaycastHit hit = new RaycastHit();
			// Anything the ray hits within 100 units counts as a sprite, which blocks panning in
			// box and place modes.
			Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100)){
				clickedOnASprite = true;
			}
			
			//if we have clicked on a still, static block and are dragging it we do NOT DO ANY OF THIS PAN-IT-AROUND
			if((editorCannonal.currentAction != "createStaticBox" && editorCannonal.currentAction != "createMovableBox" && 
				editorCannonal.currentAction != "place" && !editorCannonal.movingObject) ||//moving object includes the currently swiping cannonball
				(!clickedOnASprite && !editorCannonal.movingObject)){ // you can only do camera stuff on these when you clicked on THE EMPTY AIR
		   		if(!editorCannonal.playing || editorCannonal.gameIsPaused){
			   		// Dragging is skipped while scaling an object and on the frame of pressing.
			   		if(Input.GetButton ("Fire1") && !editorCannonal.scalingObject && prevFrameMousePosition.x != -1000){
			   			Vector3 dragPos = transform.position;
			   			// Each axis moves at most 1 unit per frame, so fast mouse flicks cannot
			   			// fling the camera.
			   			dragPos.x = dragPos.x + Mathf.Clamp(Input.GetAxis ("Mouse X") * dragSpeed, -1, 1);
			   			dragPos.y = dragPos.y - Mathf.Clamp(Input.GetAxis ("Mouse Y") * dragSpeed, -1, 1);
			   			transform.position = dragPos;
			   		}
		   		}
	   		}
	   		// The camera stays within x -15..15 and y -5..15, whatever moved it this frame.
	   		Vector3 clampedPos = transform.position;
	   		clampedPos.x = Mathf.Clamp(clampedPos.x, -15, 15);
	   		clampedPos.y = Mathf.Clamp(clampedPos.y, -5, 15);
	   		transform.position = clampedPos;
		}
		
		prevFrameMousePosition = Input.mousePosition;
	}
}
