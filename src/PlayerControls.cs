using UnityEngine;

/// <summary>
/// Bob's hurt reaction: a hit plays the hurt sound on this object's AudioSource, at most once every
/// half second. CannonballRagdollControl calls it with a null collision.
/// </summary>
[System.Serializable]
public class PlayerControls : MonoBehaviour {

	public AudioClip hurtSound;
	private float lastHurtSoundTime = -1f;

	public virtual void OnCollisionEnter(Collision collision) {
		if (!audio || Time.time < lastHurtSoundTime + 0.5f) return;
		lastHurtSoundTime = Time.time;
		if (hurtSound) audio.clip = hurtSound;
		audio.Play();
	}
}
