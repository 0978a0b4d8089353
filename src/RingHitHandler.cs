/*
 * Awards 20 points to the cannonball game controller the first time a layer-9 collider enters this
 * trigger. The flag stays set, blocking further awards, until resetLevelObjectsOnLevelReload
 * clears it.
 */
using System;
using UnityEngine;

[Serializable]
public class RingHitHandler : MonoBehaviour
{
	public bool alreadyHitDetectedWithPlayer;
	private GameControllerCannonball challengeGameController;

	public virtual void Start()
	{
		challengeGameController = GameControllerCannonball.GetInstance();
	}

	public virtual void resetLevelObjectsOnLevelReload()
	{
		alreadyHitDetectedWithPlayer = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!alreadyHitDetectedWithPlayer && 9 == other.gameObject.layer)
		{
			alreadyHitDetectedWithPlayer = true;
			challengeGameController.OnRingHit(20);
		}
	}

	public virtual void Main()
	{
	}
}
