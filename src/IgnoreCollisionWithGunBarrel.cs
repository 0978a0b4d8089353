/*
 * Every frame, tells physics to ignore contacts between this collider and gunBarrel's collider.
 */
using UnityEngine;
public class IgnoreCollisionWithGunBarrel : MonoBehaviour
{
	public Transform gunBarrel;
	
	public virtual void Update()
	{
		Physics.IgnoreCollision(gunBarrel.collider, this.collider);
	}
	
	public virtual void Main()
	{
	}
}
