using UnityEngine;

/// <summary>
/// Marks the ragdoll that a projectile hands its flight to; it holds nothing.
/// </summary>
[System.Serializable]
public class RagdollActivator : MonoBehaviour
{
}
