/*
 * Hides a drag handle's renderer while the simulation runs and restores its pose afterwards. Awake
 * hides any LineRenderer on the object. BeginSimulation removes every FixedJoint and adds back a
 * single joint, then records the pose that EndSimulation puts back.
 */
using UnityEngine;
using System; 

[System.Serializable]
public class SimulationObjectDragger : MonoBehaviour {

	public Vector3 orgPos;
	public Quaternion orgRot;
	
	public bool NoColoring;
	
	private Component[] childRigids;
	public Renderer myRenderer;
	
	public SimulationObjectDragger() {
	}

	public virtual void Awake () {
		LineRenderer lr = (LineRenderer)GetComponent(typeof(LineRenderer));
		if(lr) {
			lr.enabled = false;
		}
	}
	
	public virtual void Start () {

	}
	
	public virtual void BeginSimulation() {
		myRenderer.enabled = false;
		Rigidbody connRigidBody = null;
		// Only the last joint's body is kept. With joints to bodies A and B, both joints are
		// destroyed and one new joint to B is added.
		foreach (FixedJoint j in GetComponents(typeof(FixedJoint))) {
			connRigidBody = j.connectedBody;
			Destroy(j);
		}
		if(connRigidBody) {
			FixedJoint h = (FixedJoint)gameObject.AddComponent(typeof(FixedJoint));
			h.connectedBody = connRigidBody;
			connRigidBody = null;
		}
		
		orgRot = transform.rotation;
		orgPos = transform.position;
	}
	
	public virtual void EndSimulation() {
		// myRenderer must be assigned, because both simulation methods toggle it without a check.
		myRenderer.enabled = true;
		transform.rotation = orgRot;
		transform.position = orgPos;
	}
	
	public virtual void Colorize(Color color) {
	}
	public virtual void SetTransparant() {
		if(NoColoring)
			return;
		Component[] renderers = GetComponentsInChildren(typeof(Renderer));
		foreach(Renderer aRenderer in renderers) {
			aRenderer.material.color = Color.white;
			aRenderer.material.shader = Shader.Find("Transparent/Diffuse");
		}
	}
	
	public virtual void Main() {}

}
