/*
 * Keeps a stored 2D position and the name of the body this object is joined to by a FixedJoint,
 * with "-1" meaning no body.
 */
using UnityEngine;
using System; 

[System.Serializable]
public class PositionStore : MonoBehaviour {

	public Vector2 ptoStore;
	private string connectedBodyId;
	
	public PositionStore() {
		connectedBodyId = "-1";
	}
	
	public virtual void storeCurrentPosition() {
		ptoStore = new Vector2(transform.position.x, transform.position.y);
	}
	public virtual void storeSetupPoints(Vector2 incomingptoStore) {
		ptoStore = incomingptoStore;
	}
	/// <summary>
	/// A live joint's connected body wins and its name is remembered. With no joint, the last
	/// remembered or set name is returned, so a name from setConnectedBodyId survives until a joint
	/// exists.
	/// </summary>
	public virtual string getConnectedBodyId() {
		string connectedBody = "-1";
		FixedJoint fj = (FixedJoint)gameObject.GetComponent(typeof(FixedJoint));
		if(fj && fj.connectedBody) {
			GameObject cBody = fj.connectedBody.gameObject;
			if(cBody) {
				connectedBody = cBody.name;
				connectedBodyId = connectedBody;
			}
			else {
				connectedBodyId = "-1";
			}
		}
		else if(connectedBodyId != "-1") {
			connectedBody = connectedBodyId;
		}
		return connectedBody;
	}
	
	/// <summary>
	/// Does the same lookup as getConnectedBodyId, but with no live joint it clears the remembered
	/// name and returns "-1", so a save records only bodies that are actually joined.
	/// </summary>
	public virtual string getConnectedBodyIdOnMapSave() {
		string connectedBody = "-1";
		FixedJoint fj = (FixedJoint)gameObject.GetComponent(typeof(FixedJoint));
		if(fj && fj.connectedBody) {
			GameObject cBody = fj.connectedBody.gameObject;
			if(cBody) {
				connectedBody = cBody.name;
				connectedBodyId = connectedBody;
			}
			else {
				connectedBodyId = "-1";
			}
		}
		else if(connectedBodyId != "-1") {
			connectedBodyId = "-1";
		}
		return connectedBody;
	}
	
	public virtual void setConnectedBodyId(string bodyId) {
		connectedBodyId = bodyId;
	}

	public virtual void Main() {}
}
