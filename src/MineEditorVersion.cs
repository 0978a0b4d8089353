/*
 * A mine that can be reset between editor simulation runs. The first collision spawns an explosion
 * and turns the child collider into a trigger, and every collision deactivates mineGO.
 * BeginSimulation or EndSimulation clears the flag so the mine can explode again in the next run.
 */
using UnityEngine;

[System.Serializable]
public class MineEditorVersion : MonoBehaviour {
	public Transform explosionPrefab;
	public GameObject mineGO;
	private bool alreadyTriggeredExplosion;
	
	public virtual void  OnCollisionEnter (){
		if (!alreadyTriggeredExplosion){
			Instantiate(explosionPrefab, transform.position, transform.rotation);
			Collider colliderScript = GetComponentInChildren(typeof(Collider)) as Collider;
			colliderScript.isTrigger = true;
		}
		mineGO.SetActiveRecursively(false);
		alreadyTriggeredExplosion = true;
	}
	
	public virtual void  EndSimulation (){
		alreadyTriggeredExplosion = false;
	}
	
	public virtual void  BeginSimulation (){
		alreadyTriggeredExplosion = false;
	}
}
