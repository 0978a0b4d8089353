// Headless stand-in of the engine: the frame loop that the host drives, and the scene registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public enum Phase { Update, Fixed, EndOfFrame }
		internal sealed class Invocation { public string method; public float at, rate; }

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static int loading;
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static string pendingLevel;
		static bool pendingAdditive, inFrame;

		/// <summary>Seconds of game time that one frame advances, before Time.timeScale.</summary>
		public static float frameStep = 0.02f;
		/// <summary>Called with each line that Debug prints; the host or a test may replace it.</summary>
		public static Action<string> log = Console.WriteLine;

		/// <summary>Registers the builder of a scene; its index is the registration order.</summary>
		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }

		/// <summary>Destroys every object and forgets the scenes, time and input: a fresh player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToArray()) g.DestroyNow();
			GameObject.all.Clear(); behaviours.Clear(); destroyQueue.Clear(); delayedDestroys.Clear(); scenes.Clear();
			pendingLevel = null; loading = 0; inFrame = false;
			// The player writes and reads numbers the same way on every machine ("" + 1.5f is "1.5").
			System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
			Application.ResetState(); Time.ResetState(); Input.ResetState(); PlayerPrefs.Reload(); GUI.ResetState(); AudioSource.playedAtPoint.Clear(); Physics.ResetState();
		}

		internal static void RequestLoad(string name, bool additive)
		{
			if (SceneIndex(name) < 0) { Debug.LogError("no scene registered as " + name); return; }
			if (inFrame) { pendingLevel = name; pendingAdditive = additive; }
			else Load(name, additive);
		}

		static void Load(string name, bool additive)
		{
			if (!additive)
				foreach (GameObject g in GameObject.all.ToArray())
					if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) g.DestroyNow();
			var before = new HashSet<GameObject>(GameObject.all);
			loading++;
			// A scene is built by calling its registered delegate, not by loading a scene asset as
			// Unity does.
			try { scenes[SceneIndex(name)].Value(); }
			finally { loading--; }
			if (!additive) { Application.loadedLevelName = name; Application.loadedLevel = SceneIndex(name); Time.levelLoadTime = Time.time; }
			foreach (GameObject g in GameObject.all.Where(g => !before.Contains(g) && g.transform.parent == null).ToArray()) g.BecameActive();
			if (!additive) Send(GameObject.all.ToArray(), "OnLevelWasLoaded", Application.loadedLevel, true, SendMessageOptions.DontRequireReceiver);
		}

		static IEnumerable<MonoBehaviour> Live(bool needStarted)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && (!needStarted || b.started)) yield return b;
		}

		static void RunStarts()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour b in Live(false).Where(b => !b.started).ToArray())
				{
					if (b.started) continue;
					b.started = any = true;
					Call(b, "Start");
				}
			}
		}

		static void Coroutines(Phase phase)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed) foreach (Coroutine c in b.coroutines.ToArray()) c.Step(phase, false);
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }

		/// <summary>Runs one frame: Start, FixedUpdate with the physics step, Update, coroutines, Invoke, LateUpdate, OnGUI, end of frame.</summary>
		public static void Frame()
		{
			inFrame = true;
			try
			{
				Input.BeginFrame();
				// Game time moves by the fixed frameStep each frame, not by the real time a frame
				// took as in Unity.
				Time.Advance(frameStep);
				RunStarts();
				GUIElement.SendMouseEvents();
				while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
				{
					Time.BeginFixed();
					foreach (MonoBehaviour b in Live(true)) Call(b, "FixedUpdate");
					Physics.Simulate(Time.fixedDeltaTime);
					Coroutines(Phase.Fixed);
					Time.EndFixed();
				}
				foreach (MonoBehaviour b in Live(true)) Call(b, "Update");
				Coroutines(Phase.Update);
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					foreach (Invocation inv in b.invokes.ToArray())
					{
						if (inv.at > Time.time || b.destroyed || !b.gameObject.activeInHierarchy) continue;
						if (inv.rate > 0f) inv.at += inv.rate; else b.invokes.Remove(inv);
						Call(b, inv.method);
					}
				}
				foreach (MonoBehaviour b in Live(true)) Call(b, "LateUpdate");
				GUI.RunEvents(CallOnGUI);
				Coroutines(Phase.EndOfFrame);
				foreach (var d in delayedDestroys.Where(d => d.Key <= Time.time).ToArray()) { delayedDestroys.Remove(d); destroyQueue.Add(d.Value); }
				foreach (Object o in destroyQueue.ToArray()) o.DestroyNow();
				destroyQueue.Clear();
				behaviours.RemoveAll(b => b.destroyed);
			}
			finally { inFrame = false; }
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; Load(l, pendingAdditive); }
		}

		// Input events reach the front-most scripts (lowest GUI.depth of their last OnGUI) first.
		static void CallOnGUI(bool layout)
		{
			var scripts = Live(true).Where(b => FindMethod(b.GetType(), "OnGUI", 0) != null);
			if (Event.current.type != EventType.Repaint) scripts = scripts.OrderBy(b => b.guiDepth);
			foreach (MonoBehaviour b in scripts.ToArray())
			{
				if (layout && !b.useGUILayout) continue;
				GUI.BeginScript();
				Call(b, "OnGUI");
				b.guiDepth = GUI.depth;
			}
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			string key = t.FullName + "." + name + "/" + args;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type c = t; c != null && m == null; c = c.BaseType)
				m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethod);
			return methods[key] = m;
		}

		internal static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return System.Convert.ChangeType(v, t);
			return v;
		}

		// Calls a message on a script; a receiver that returns IEnumerator is started as a coroutine.
		internal static bool Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(b.GetType(), name, hasArg ? 1 : 0) ?? FindMethod(b.GetType(), name, hasArg ? 0 : 1);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
			if (args.Length == 1 && args[0] == null && m.GetParameters()[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator e) b.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object arg, bool hasArg, SendMessageOptions o)
		{
			bool any = false;
			foreach (GameObject g in targets.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour b && !b.destroyed) any |= Call(b, name, arg, hasArg);
			}
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("nothing receives " + name);
		}

		internal static bool IsNamed(Type t, string name) { return t.Name == name || t.FullName == name; }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in SafeTypes(a))
					if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
			return null;
		}
		static Type[] SafeTypes(Assembly a) { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } }
	}
}
