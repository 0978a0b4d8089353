/*
 * Each frame this object faces the world y axis at the target's height, never below 1.
 */
using UnityEngine;

public class lookAt : MonoBehaviour {

	public Transform target;
	
	
	public void Update() {
		if(target.position.y > 1){
			transform.LookAt(new Vector3(0, target.position.y, 0));
		}else{
			transform.LookAt(new Vector3(0, 1, 0));
		}
	}
}
