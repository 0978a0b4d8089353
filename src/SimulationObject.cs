/*
 * Switches an object between a frozen editing state and a running physics simulation. With
 * inLevelEditor set, Awake makes its rigidbody kinematic with no gravity and can make its first
 * collider a trigger, and Start freezes child rigidbodies tagged draggerCircle. BeginSimulation
 * releases all of them and records the pose; EndSimulation freezes them again and restores that
 * pose, so calls must alternate, starting with BeginSimulation.
 */
using UnityEngine;
using System; 

[System.Serializable]
public class SimulationObject : MonoBehaviour {

	public bool inLevelEditor;
	private Vector3 orgPos;
	private Quaternion orgRot;
	
	public bool NoColoring;
	public bool colliderIsTriggerInEditorMode;
	
	private Component[] childRigids;
	public int myPrefabName;
	
	public SimulationObject() {
		inLevelEditor = true;
		NoColoring = true;
		myPrefabName = -1;
	}
	
	public virtual void Awake() {
		
		if(inLevelEditor) {
			if(colliderIsTriggerInEditorMode) {
				Collider col = (Collider)GetComponentInChildren(typeof(Collider));
				if(col)
					col.isTrigger = true;
			}
			if(rigidbody) {
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
		}
	}
	
	public virtual void Start () {
		if(inLevelEditor) {
			// childRigids is filled only here and only in editor mode, and both simulation methods
			// loop over it, so they rely on Start having run with inLevelEditor set.
			childRigids = GetComponentsInChildren(typeof(Rigidbody));
			foreach(Rigidbody childRigid in childRigids) {
				if(childRigid.gameObject.transform.tag == "draggerCircle") {
					childRigid.useGravity = false;
					childRigid.isKinematic = true;
				}
			}
		}
	}
	
	public virtual void BeginSimulation() {
		// Prefab index 7 is treated as if colliderIsTriggerInEditorMode were set, so such objects
		// need a collider somewhere in their hierarchy.
		if(colliderIsTriggerInEditorMode || myPrefabName == 7) {
			Collider col = (Collider)GetComponentInChildren(typeof(Collider));
			col.isTrigger = false;
		}
		if(rigidbody) {
			rigidbody.useGravity = true;
			rigidbody.isKinematic = false;
		}
		foreach(Rigidbody childRigid in childRigids) {
			if(childRigid.gameObject.transform.tag == "draggerCircle") {
				childRigid.useGravity = true;
				childRigid.isKinematic = false;
			}
		}
		orgRot = transform.rotation;
		orgPos = transform.position;
	}
	
	public virtual void EndSimulation() {
		if(colliderIsTriggerInEditorMode || myPrefabName == 7) {
			gameObject.SetActiveRecursively(true);
			Collider col = (Collider)GetComponentInChildren(typeof(Collider));
			col.isTrigger = true;
		}
		if(rigidbody) {
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
		foreach(Rigidbody childRigid in childRigids) {
			if(childRigid.gameObject.transform.tag == "draggerCircle") {
				childRigid.useGravity = false;
				childRigid.isKinematic = true;
			}
		}
		transform.rotation = orgRot;
		transform.position = orgPos;
	}
	
	public virtual void setPrefabName(int prefabIndex) {
		myPrefabName = prefabIndex;
	}
	
	public virtual int getPrefabName() {
		return myPrefabName;
	}
	
	public virtual void Colorize(Color color) {
		Debug.Log("coloring");
	}
	public virtual void SetTransparant() {
		// NoColoring is true by default from the constructor, which makes this a no-op; otherwise
		// every child renderer gets a white Transparent/Diffuse material.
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
