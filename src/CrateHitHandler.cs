using UnityEngine;

/// <summary>
/// Sits on a wooden crate; BullseyeTargetController sets the flag on the crate's first hit of the
/// target so that each crate scores once.
/// </summary>
[System.Serializable]
public class CrateHitHandler : MonoBehaviour
{
	public bool alreadyHitDetectedWithBullseyeTarget;
}
