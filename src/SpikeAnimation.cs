/*
 * Holds the SpikeMoving clip still for waitModifier whole seconds, then multiplies its speed by
 * moveModifier, sets it to loop and plays it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpikeAnimation : MonoBehaviour
{
    public float moveModifier;
	public int waitModifier;
	
	public SpikeAnimation() {
		moveModifier = 1.0f;
	}
 
    public virtual IEnumerator Start()
    {
        animation.Stop();
        AnimationState move = animation["SpikeMoving"];
       
        yield return new WaitForSeconds(waitModifier);
        
        // With a clip speed of 1 and a moveModifier of 2, the clip plays twice as fast.
        move.speed = move.speed * moveModifier;
        move.wrapMode = WrapMode.Loop;
		animation.Play();
    }

	public virtual void Main() {}
}
