/*
 * Sets the AudioSource volume from the saved SoundLevel preference on Awake and plays only if that
 * volume is above zero.
 */
using System;
using UnityEngine;

[Serializable]
public class audioSettingsAdopter : MonoBehaviour
{
    [HideInInspector]
    public float vol;

    public virtual void Awake()
    {
        vol = PlayerPrefs.GetFloat("SoundLevel");
        audio.volume = vol;
        if (!(audio.volume <= 0))
        {
            audio.Play();
        }
    }

    public virtual void Main()
    {
    }
}
