/*
 * Draws the platformIcon.tif gizmo at this object's position in the scene view and does nothing at
 * runtime.
 */
using UnityEngine;

[System.Serializable]
public class PlatformTarget : MonoBehaviour {

	public virtual void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position, "platformIcon.tif");
	}

	public virtual void Main() {}
}
