/*
 * Holds a bots GameObject reference; its Update does nothing.
 */
using UnityEngine;
[System.Serializable]
public class MoreBots : MonoBehaviour
{
    public GameObject bots;
    public virtual void Update()
    {
    }
}
