/*
 * A trigger that, when entered by a collider carrying Controller2D, plays any attached audio and
 * calls SuperJump with jumpHeight.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("Third Person Props/Jump pad")]
[System.Serializable]
public class Jumppad : MonoBehaviour 
{
	public float jumpHeight = 15.0f;
	
    public virtual void OnTriggerEnter(Collider col)
    {
		Controller2D target = col.GetComponent(typeof(Controller2D)) as Controller2D;
        if (target != null)
		{
			if(audio)
				audio.Play();
			target.SuperJump(jumpHeight);
		}		
    }

    /// <summary>
    /// The editor calls Reset when the component is added or reset; it makes sure a collider exists
    /// and marks it as a trigger so that OnTriggerEnter fires.
    /// </summary>
    public virtual void Reset()
    {
        if (collider == null)
			gameObject.AddComponent(typeof(BoxCollider));
        collider.isTrigger = true;
    }

	public virtual void Main(){}
}
