using UnityEngine;

/// <summary>
/// The sound player that any script reaches through inst: PlaySound(1) is the menu click, 2 the
/// landing hit. It plays on the AudioSource of its own GameObject.
/// </summary>
[System.Serializable]
public class AudioController : MonoBehaviour
{
	public static AudioController inst;
	public AudioClip[] sounds = new AudioClip[0];

	public virtual void Awake()
	{
		inst = this;
	}

	public virtual void PlaySound(int index)
	{
		if (index >= sounds.Length || !audio) return;
		audio.clip = sounds[index];
		audio.Play();
	}
}
