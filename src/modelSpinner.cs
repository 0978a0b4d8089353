using UnityEngine;

/// <summary>
/// Turns the object about its up axis while the pointer drags, and keeps it coasting with decaying
/// speed after release.
/// </summary>
public class modelSpinner : MonoBehaviour {
	
	private Quaternion initRotation;
	private float currentSpeed;

	private float xMouseMovement;
	private float xMouseMovement1FramesAgo;
	private float xMouseMovement2FramesAgo;
	private float xMouseMovement3FramesAgo;

	private float lastChangeTime;

	public modelSpinner(){
		currentSpeed = 7;
		lastChangeTime = -10;
	}

	public void OnEnable (){
		xMouseMovement = 0;
	}

	public void Start(){
		initRotation = transform.rotation;
		xMouseMovement = 0;
	}
	
	public void Update(){
	
		if(Input.GetMouseButtonDown(0)){
			// Clearing the history on press makes the first frames of a new touch read as zero, so
			// they are skipped.
			xMouseMovement1FramesAgo = 0;
			xMouseMovement2FramesAgo = 0;
			xMouseMovement3FramesAgo = 0;
		}
		
		if(Input.GetMouseButton(0)){
			xMouseMovement = -Input.GetAxis("Mouse X");

			xMouseMovement3FramesAgo = xMouseMovement2FramesAgo;
			xMouseMovement2FramesAgo = xMouseMovement1FramesAgo;
			xMouseMovement1FramesAgo = xMouseMovement;

			// Rotates only once two consecutive nonzero readings exist.
			if(xMouseMovement1FramesAgo != 0 && xMouseMovement2FramesAgo != 0){
				transform.rotation = transform.rotation * Quaternion.AngleAxis(xMouseMovement*currentSpeed, Vector3.up );
			} // else throw away as these will most probly be jittering values
		}else{

			if(Mathf.Abs(xMouseMovement) > 0.01f){
				if(Time.time > lastChangeTime + 0.1f){
					xMouseMovement = xMouseMovement*0.9f;
					// Each decay keeps 90% of the speed, at most once every 0.1 s.
					lastChangeTime = Time.time;
				}
			}else{
				xMouseMovement = 0;
			}

			if(xMouseMovement1FramesAgo != 0 && xMouseMovement2FramesAgo != 0 && xMouseMovement3FramesAgo != 0 || !Input.GetMouseButton(0)){ // smoothing wont work for touches less than 2 frames. It still works for 2 frames touches
				// The coasting step is clamped to ±5 degrees per frame.
				transform.rotation = transform.rotation * Quaternion.AngleAxis( Mathf.Min(Mathf.Max(-5, xMouseMovement*currentSpeed),5), Vector3.up );
			} // else throw away as these will most probly be jittering values
		}


			
		
	}

}
