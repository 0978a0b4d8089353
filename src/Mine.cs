/*
 * On any collision, spawns the explosion prefab at the mine's position and rotation and destroys
 * the mine's object.
 */
using UnityEngine;

[System.Serializable]
public class Mine : MonoBehaviour {
	public Transform explosionPrefab;
	
	public virtual void  OnCollisionEnter (){
		Instantiate(explosionPrefab, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
