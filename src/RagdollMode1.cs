/*
 * Lets the player grab physics objects with the left mouse button and pull them along with a
 * spring. A click outside the top-left 136x50 screen area casts a ray that ignores layer 8. A
 * dynamic rigidbody that is hit gets connected to a kinematic "Rigidbody dragger" through a
 * SpringJoint. DragObject then moves the dragger along the mouse ray until the button is released.
 * If the hit has no rigidbody or a kinematic one, NonKinematicHit connects the joint to defaultRB
 * instead. It then moves the dragger to the hit point. The one joint is created lazily and reused
 * for every later drag.
 */
using UnityEngine;
using System.Collections;

public class RagdollMode1 : MonoBehaviour
{
	/// <summary>
	/// Spring and damper are copied onto the joint on each grab.
	/// </summary>
	public float spring = 100.0f;
	public float damper= 5.0f;
	/// <summary>
	/// Drag values applied to the held body while it is dragged; its own values are restored on
	/// release.
	/// </summary>
	public float drag = 10.0f;
	public float angularDrag = 5.0f;
	/// <summary>
	/// Becomes the joint's maxDistance.
	/// </summary>
	public float	distance = 0.1f;
	public bool	attachToCenterOfMass = false;
	public Transform defaultRB;
	
	private SpringJoint springJoint;
	
	[HideInInspector]
	public ModeManager modeManager;
	[HideInInspector]
	public Vector3 mousePos;
	// Use this for initialization
	public void Start () {
		modeManager = GetComponent(typeof(ModeManager)) as ModeManager;
	}
	
	// Update is called once per frame
	public void Update () {
		// 1 << 8 is 256; inverting it lets the raycast hit every layer except layer 8.
		int layerMask = 1 << 8;
		layerMask = ~layerMask;
		if(!Input.GetMouseButtonDown(0))
			return;
		
		mousePos = Input.mousePosition;
		// Flips y to a top-left origin so it matches GUI rects; with a height of 480, a mouse y of
		// 460 becomes 20, which falls inside the 10..60 band.
		mousePos.y = Screen.height - mousePos.y;
		if(new Rect(10, 10, 136, 50).Contains(mousePos))
			return;
		Camera mainCamera = FindCamera();
		RaycastHit hit;
		// Only hits within 100 units of the camera count.
		if(!Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 100, layerMask))
			return;
		
		//If rigidbody not exist or objects isKinematic
		if(!hit.rigidbody || hit.rigidbody.isKinematic)
			 StartCoroutine(NonKinematicHit(hit));
		else
		{		
			//Make sure the object is dynamic
			if(!hit.rigidbody || hit.rigidbody.isKinematic)
				return;
			//If its a mine, do not touch
			if(hit.transform.name == "Mine(Clone)")
				return;
			
			
			//Create dragger
			if(!springJoint)
			{
				GameObject go;
				Rigidbody body;
				go = new GameObject("Rigidbody dragger");
				body = go.AddComponent("Rigidbody") as Rigidbody;
				springJoint = go.AddComponent("SpringJoint") as SpringJoint;
				// Kinematic, so physics never moves the dragger; only the script positions it.
				body.isKinematic = true;
			}
			
			//Set position to body
			springJoint.transform.position = hit.point;
			
			//Check if attached to the center of mass
			if(attachToCenterOfMass)
			{
				// centerOfMass is local to the body, so it is taken to world space and then into
				// the dragger's local space to serve as the anchor.
				Vector3 anchor = hit.rigidbody.transform.TransformPoint(hit.rigidbody.centerOfMass);
				anchor = springJoint.transform.InverseTransformPoint(anchor);
				springJoint.anchor = anchor;
			}
			else
				springJoint.anchor = Vector3.zero;
				
				//Set spring setting
				springJoint.spring = spring;
				springJoint.damper = damper;
				springJoint.maxDistance = distance;
				springJoint.connectedBody = hit.rigidbody;
				
				//Hold object
				StartCoroutine("DragObject", hit.distance);
		}	
	}
	
	public IEnumerator DragObject (float distance) {
		// Saved so the body's own drag settings can be put back when the button is released.
		float oldDrag = springJoint.connectedBody.drag;
		float oldAngularDrag = springJoint.connectedBody.angularDrag;
		springJoint.connectedBody.drag = drag;
		springJoint.connectedBody.angularDrag = angularDrag;
		Camera mainCamera = FindCamera();
		while(Input.GetMouseButton(0))
		{
			Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			// GetPoint keeps the dragger on the current mouse ray at the fixed grab distance.
			springJoint.transform.position = ray.GetPoint(distance);
			yield return null;
		}
		// The body may have been destroyed during the drag, so it is restored only if still
		// connected.
		if(springJoint.connectedBody)
		{
			springJoint.connectedBody.drag = oldDrag;
			springJoint.connectedBody.angularDrag = oldAngularDrag;
			springJoint.connectedBody = null;
		}
	}
	
	public IEnumerator NonKinematicHit(RaycastHit hit) {
		//Create dragger
		if(!springJoint)
		{
			GameObject go = new GameObject("Rigidbody dragger");
			Component body = go.AddComponent("Rigidbody");
			springJoint = go.AddComponent("SpringJoint") as SpringJoint;
			body.rigidbody.isKinematic = true;
		}
		
		//Set position to body
		springJoint.transform.position = defaultRB.position;
		
		//Check if attached to the center of mass
		if(attachToCenterOfMass)
		{	
			Vector3 anchor = defaultRB.rigidbody.transform.TransformPoint(defaultRB.rigidbody.centerOfMass);
			anchor = springJoint.transform.InverseTransformPoint(anchor);
			springJoint.anchor = anchor;
		}
		else
			springJoint.anchor = Vector3.zero;
		
		//Set spring setting
		springJoint.spring = spring;
		springJoint.damper = damper;
		springJoint.maxDistance = distance;
		springJoint.connectedBody = defaultRB.rigidbody;
		
		// Waits one frame with the joint sitting at defaultRB before jumping the dragger to the
		// clicked point.
		yield return null;
		
		//Hold object
		springJoint.transform.position = hit.point;
		StartCoroutine("DragObject", hit.distance);
	}
	
	/// <summary>
	/// Prefers a Camera on this GameObject and falls back to Camera.main.
	/// </summary>
	public Camera FindCamera()
	{
		if(GetComponent<Camera>())
			return GetComponent<Camera>();
		else
			return Camera.main;
	}
}
