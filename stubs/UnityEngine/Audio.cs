// Part of the headless stand-in of the engine: audio holds its state only; nothing is heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; 0 (unknown) unless the host sets it.</summary>
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The clips that PlayClipAtPoint was asked to play, in order.</summary>
		public static readonly List<AudioClip> playedAtPoint = new List<AudioClip>();
		float startedAt = -1f;
		public AudioClip clip;
		public float volume = 1f;

		/// <summary>True from Play until Stop, or until the clip's length (if it has one) has passed in game time.</summary>
		public bool isPlaying { get { return startedAt >= 0f && (clip == null || clip.length <= 0f || Time.time - startedAt < clip.length); } }
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1f; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { playedAtPoint.Add(clip); }

		internal override void Deactivate() { Stop(); }
		internal override void OnSwitchedOff() { Stop(); }
	}
}
