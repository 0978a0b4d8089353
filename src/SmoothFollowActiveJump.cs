using UnityEngine;

[System.Serializable]
public class SmoothFollowActiveJump : MonoBehaviour {
	
	private Transform target;
	private Vector3 targetPos;
	private int backDistance = 5; //distance between camera and target on the z axis
	private int camSpeed = 5; // speed at which the camera moves - 5 is good, lower numbers create less smooth-feeling movement
	private int extraHeight = 1;
	
	public virtual void  setTarget ( Transform aTarget  ){
		
		target = aTarget;
	}
	
	public virtual void  LateUpdate (){
		if(!target) return;
		
		//moving causes a delay -- it follows the target
		targetPos = target.position + (backDistance * Vector3.forward) + (extraHeight * Vector3.up);
		// With t = camSpeed * deltaTime, the default 5 at 60 fps moves about 8% of the gap each
		// frame. That makes the lag frame-rate dependent, and t at or above 1 snaps straight to
		// the target.
		transform.position = Vector3.Lerp(transform.position, targetPos, camSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// These setters truncate to int, so a value such as 2.7 becomes 2.
	/// </summary>
	public virtual void  setBackDistance ( float aNum  ){
		backDistance = (int) aNum;
	}
	
	public virtual void  setHeight ( float aNum  ){
		extraHeight = (int) aNum;
	}
	
	public virtual void  setCamSpeed ( float aNum  ){
		camSpeed = (int) aNum;
	}
}
