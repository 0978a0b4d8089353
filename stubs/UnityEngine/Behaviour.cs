// Headless stand-in of the engine: components that can be switched on and off, and the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (go != null && go.wasActive && !destroyed) { if (value) OnSwitchedOn(); else OnSwitchedOff(); }
			}
		}
		internal virtual void OnSwitchedOn() { }
		internal virtual void OnSwitchedOff() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal int guiDepth;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();
		public bool useGUILayout = true;

		internal override void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.behaviours.Add(this);
				Engine.Call(this, "Awake");
			}
			if (enabled && !destroyed) Engine.Call(this, "OnEnable");
		}
		internal override void Deactivate()
		{
			if (enabled) Engine.Call(this, "OnDisable");
			StopAllCoroutines();
		}
		internal override void OnSwitchedOn() { Engine.Call(this, "OnEnable"); }
		internal override void OnSwitchedOff() { Engine.Call(this, "OnDisable"); }
		internal override void OnDestroyed() { Engine.Call(this, "OnDestroy"); StopAllCoroutines(); invokes.Clear(); }
		internal override void OnCloned()
		{
			awoken = started = false;
			coroutines = new List<Coroutine>();
			invokes = new List<Engine.Invocation>();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			coroutines.Add(c);
			// On an inactive game object this stub drops the routine silently at its first step,
			// unlike Unity, which logs an error that the coroutine couldn't be started because the
			// game object is inactive.
			c.Step(Engine.Phase.Update, true);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			if (m == null) { Debug.LogError("no coroutine method named " + methodName); return null; }
			var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) } : new object[0]);
			return StartCoroutine(e);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = -1f }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: a stack of enumerators and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		object waitFor;
		float resumeAt;
		int stepFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
		internal void Stop() { done = true; owner.coroutines.Remove(this); }

		bool Ready(Engine.Phase phase)
		{
			if (phase == Engine.Phase.Update && !(waitFor is Coroutine) && Time.frameCount <= stepFrame) return false;
			switch (waitFor)
			{
				case null: return phase == Engine.Phase.Update;
				// Within float noise of the time, so that equal waits started a frame apart end a frame apart.
				case WaitForSeconds _: return phase == Engine.Phase.Update && Time.time >= resumeAt - 1e-3f;
				case WaitForFixedUpdate _: return phase == Engine.Phase.Fixed;
				case WaitForEndOfFrame _: return phase == Engine.Phase.EndOfFrame;
				case Coroutine c: return phase == Engine.Phase.Update && c.done;
				case WWW w: return phase == Engine.Phase.Update && w.isDone;
				default: return phase == Engine.Phase.Update;
			}
		}

		// Runs the routine up to its next yield if what it waits for has come (always on the first call).
		internal void Step(Engine.Phase phase, bool first)
		{
			if (done || (!first && !Ready(phase))) return;
			if (!owner || !owner.gameObject.activeInHierarchy) { Stop(); return; }
			stepFrame = Time.frameCount;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitFor = y;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
			done = true;
			owner.coroutines.Remove(this);
		}
	}
}
