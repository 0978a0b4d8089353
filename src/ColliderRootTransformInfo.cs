using UnityEngine;

/// <summary>
/// Sits on a child collider of a composed object; picking the collider drags mainContainerTransform.
/// </summary>
[System.Serializable]
public class ColliderRootTransformInfo : MonoBehaviour
{
	public Transform mainContainerTransform;
}
