/*
 * Draws a line from this object to the body its FixedJoint is connected to, using a LineRenderer
 * on a child object, and hides the line whenever there is no joint or no connected body.
 */
using UnityEngine;

[System.Serializable]
public class DrawlineToHingeConnected : MonoBehaviour {
	private FixedJoint myJoint;
	private LineRenderer lineRenderer;
	private Vector3 pos1;
	private Vector3 pos2;
	public virtual void  Start (){
		myJoint = (FixedJoint) GetComponent(typeof(FixedJoint));
		Component[] lrRenderers = GetComponentsInChildren(typeof(LineRenderer));
		for(var i = 0; i < lrRenderers.Length; i++){
			// A LineRenderer on this object itself is skipped; if several children have one, the
			// last one found is used.
			if(((LineRenderer)lrRenderers[i]).gameObject != gameObject){
				lineRenderer = (LineRenderer) lrRenderers[i];
			}
		}
	}
	
	public virtual void  Update (){
		// The joint is looked up every frame, so one added or removed after Start is picked up.
		myJoint = (FixedJoint) GetComponent(typeof(FixedJoint));
		if(myJoint){
			if(myJoint.connectedBody){
				lineRenderer.enabled = true;
				pos1 = transform.position;
				pos1.z = transform.position.z + .25f;
				pos2 = myJoint.connectedBody.transform.position;
				pos2.z = pos2.z + .25f;
				lineRenderer.SetPosition(0, pos1);
				lineRenderer.SetPosition(1, pos2);
			}else lineRenderer.enabled = false;
		}else lineRenderer.enabled = false;
	}
}
