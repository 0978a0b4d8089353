/*
 * Serializable data pairing a view transform with a camera-parenting flag.
 */
using UnityEngine;

[System.Serializable]
public class ViewInfo
{
    public Transform viewTransform;
    public bool camShouldBecomeChildOfTargetWhenReached;
}
