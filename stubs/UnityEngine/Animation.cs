// Part of the headless stand-in of the engine: animations hold their state only; a state springs into existence on first access.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2 }

	public sealed class AnimationState
	{
		public string name;
		public float speed = 1f;
		public WrapMode wrapMode;
		/// <summary>True while the state plays.</summary>
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }
		/// <summary>Plays the first state (none exists until one is named).</summary>
		public bool Play()
		{
			AnimationState first = states.Values.FirstOrDefault();
			if (first == null) return false;
			Stop();
			first.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }

		internal override void OnCloned()
		{
			states = states.ToDictionary(kv => kv.Key, kv => new AnimationState { name = kv.Value.name, speed = kv.Value.speed, wrapMode = kv.Value.wrapMode, enabled = kv.Value.enabled });
		}
	}
}
