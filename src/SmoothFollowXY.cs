/*
 * While editorCannonal is not playing, moves this transform every frame to the ghost object's
 * position or, with no ghost, to the point 50 units along the mouse ray from myCam, then fixes z
 * at 7.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera/SmoothFollowXY")]
public class SmoothFollowXY : MonoBehaviour {
    
	public EditorCannonball editorCannonal;
	// The target we are following
	public Transform target;
	public float speed = 6.0f;
	public float zoomSpeed = 10;
	public float maxZoom = 1;
	public float minZoom = 35;
	public float threshold = 1;
	
	public Camera myCam;
	
	private Vector3 wantedPosition;
	
	public virtual void LateUpdate () {
		// During play the transform is left alone; target only gates the update, and its position
		// is not read.
		if(!editorCannonal.playing) {
			// Early out if we don't have a target
			if (!target)
				return;
			if(editorCannonal.ghostObject) {
				wantedPosition = editorCannonal.ghostObject.transform.position;
			}
			else {
				Ray ray = myCam.ScreenPointToRay(Input.mousePosition);
				// A mouse at the screen centre gives the point 50 units straight ahead of the
				// camera.
				wantedPosition = ray.GetPoint(50);
			}
			wantedPosition.z = 7;
			transform.position = wantedPosition;
		}
	}
	
	public virtual void Main(){}
}
