/*
 * A block whose two ends are tied to drag handles, each carrying a PositionStore. storeSetupPoints
 * records both endpoints and a block type. BeginSimulation makes both handles' rigidbodies dynamic
 * and joins the block to each with a new FixedJoint; EndSimulation destroys every FixedJoint on
 * the block, freezes the handles again and restores the pose recorded at BeginSimulation.
 */
using UnityEngine;
using System; 

[System.Serializable]
public class SimulationObjectRuntimeDrawnBlock : MonoBehaviour {

	private Vector3 orgPos;
	private Quaternion orgRot;
	
	public bool NoColoring;
	
	public GameObject myMesh;
	public PositionStore dragger1PositionStorer;
	public PositionStore dragger2PositionStorer;
	
	public Vector2 p1toStore;
	public Vector2 p2toStore;
	public int blockTypeToStore;
	
	/// <summary>
	/// Starts at -1 from the constructor and changes only through setPrefabName.
	/// </summary>
	private int myPrefabName;
	
	public SimulationObjectRuntimeDrawnBlock() {
		myPrefabName = -1;
	}

	public virtual void Awake () {
		if(rigidbody) {
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
	}
	public virtual void storeSetupPoints(Vector2 incomingp1toStore, Vector2 incomingp2toStore, int incomingblockTypeToStore) {
		p1toStore = incomingp1toStore;
		p2toStore = incomingp2toStore;
		blockTypeToStore = incomingblockTypeToStore;
	}
	
	public virtual void BeginSimulation() {
		// Only block type 1 gets gravity and a dynamic body; any other type keeps the kinematic,
		// gravity-free body set in Awake.
		if(blockTypeToStore == 1) {
			if(rigidbody) {
				rigidbody.useGravity = true;
				rigidbody.isKinematic = false;
			}
		}
		
		// Both PositionStore references must be assigned, and each handle must have a rigidbody.
		dragger1PositionStorer.gameObject.rigidbody.isKinematic = false;
		dragger2PositionStorer.gameObject.rigidbody.isKinematic = false;
		
		// Each BeginSimulation adds two joints and EndSimulation removes all of them, so two
		// Begins in a row would leave four joints.
		FixedJoint hinge1 = (FixedJoint)gameObject.AddComponent(typeof(FixedJoint));
		hinge1.connectedBody = dragger1PositionStorer.gameObject.rigidbody;
		FixedJoint hinge2 = (FixedJoint)gameObject.AddComponent(typeof(FixedJoint));
		hinge2.connectedBody = dragger2PositionStorer.gameObject.rigidbody;
		
		orgRot = transform.rotation;
		orgPos = transform.position;
	}
	
	public virtual void EndSimulation() {
		if(blockTypeToStore == 1) {
			if(rigidbody) {
				rigidbody.useGravity = false;
				rigidbody.isKinematic = true;
			}
		}
		foreach (FixedJoint j in GetComponents(typeof(FixedJoint))) {
			Rigidbody connRigidBody = j.connectedBody;
			Destroy(j);
		}
		dragger1PositionStorer.gameObject.rigidbody.isKinematic = true;
		dragger2PositionStorer.gameObject.rigidbody.isKinematic = true;
		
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
