/*
 * When a Player-tagged collider enters this trigger, the player is deactivated, audioClip plays at
 * volumeModifier, and the nextLevel scene loads 0.6 seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EndLevelHardcore2DPlatformer : MonoBehaviour
{
    public string nextLevel;

    public AudioClip audioClip;

    public float volumeModifier;

    public EndLevelHardcore2DPlatformer()
    {
        volumeModifier = 1f;
    }

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            other.gameObject.active = false;
            audio.clip = audioClip;
            audio.volume = volumeModifier;
            audio.Play();
            // Running as a coroutine lets the clip play for 0.6 seconds before the scene changes.
            yield return new WaitForSeconds(0.6f);
            Application.LoadLevel(nextLevel);
        }
    }

    public virtual void Main()
    {
    }
}
