/*
 * Deactivates its game object in Awake, so it starts hidden until something activates it.
 */
using UnityEngine;
[System.Serializable]
public class InstantiateOff : MonoBehaviour
{
    public virtual void Awake()
    {
        gameObject.active = false;
    }
}
