// Headless stand-in of the engine: a scene object holding components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true, dontDestroy, wasActive;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			all.Add(this);
			AddInternal(new Transform());
			foreach (Type t in types) AddComponent(t);
			if (Engine.loading == 0) BecameActive();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.selfActive) return false;
				return !destroyed;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			if (value) BecameActive(); else BecameInactive();
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.AllInTree()) t.gameObject.selfActive = value;
			if (value) BecameActive(); else BecameInactive();
		}

		// Sends Awake and OnEnable to the components of each object in this tree that has just become active.
		internal void BecameActive()
		{
			if (Engine.loading > 0) return;
			foreach (Transform t in transform.AllInTree().ToArray())
			{
				GameObject g = t.gameObject;
				if (g.destroyed || !g.activeInHierarchy || g.wasActive) continue;
				g.wasActive = true;
				foreach (Component c in g.components.ToArray()) c.Activate();
			}
		}
		internal void BecameInactive()
		{
			foreach (Transform t in transform.AllInTree().ToArray())
			{
				GameObject g = t.gameObject;
				if (!g.wasActive || g.activeInHierarchy) continue;
				g.wasActive = false;
				foreach (Component c in g.components.ToArray()) c.Deactivate();
			}
		}

		T AddInternal<T>(T c) where T : Component
		{
			c.go = this;
			c.name = name;
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(r.type)) AddComponent(r.type);
			Component c = AddInternal((Component)Activator.CreateInstance(t));
			if (c is MonoBehaviour) FillSerializedFields(c);
			if (activeInHierarchy && wasActive) c.Activate();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		// As the engine's serializer does, a script's serialized fields are never null: strings are empty,
		// arrays and lists empty, and serializable classes (GUIStyle among them) default instances.
		static void FillSerializedFields(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && !(ft.Namespace ?? "").StartsWith("System") && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(ft);
					if (v != null) f.SetValue(c, v);
				}
		}

		static bool Live(Component c) { return !c.destroyed; }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => Live(c) && t.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => Live(c) && Engine.IsNamed(c.GetType(), type)); }
		public Component[] GetComponents(Type t) { return components.Where(c => Live(c) && t.IsInstanceOfType(c)).ToArray(); }
		public Component GetComponentInChildren(Type t)
		{
			foreach (Transform tr in transform.AllInTree())
				if (tr.gameObject.activeInHierarchy) { Component c = tr.gameObject.GetComponent(t); if (c) return c; }
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type t) { return GetComponentsInChildren(t, false); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			return transform.AllInTree().Where(tr => includeInactive || tr.gameObject.activeInHierarchy).SelectMany(tr => tr.gameObject.GetComponents(t)).ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type t)
		{
			for (Transform tr = transform; tr != null; tr = tr.parent) { Component c = tr.gameObject.GetComponent(t); if (c) return c; }
			return null;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string m) { Engine.Send(new[] { this }, m, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, SendMessageOptions o) { Engine.Send(new[] { this }, m, null, false, o); }
		public void SendMessage(string m, object v, SendMessageOptions o) { Engine.Send(new[] { this }, m, v, true, o); }
		public void BroadcastMessage(string m) { BroadcastMessage(m, null, SendMessageOptions.RequireReceiver, false); }
		public void BroadcastMessage(string m, object v) { BroadcastMessage(m, v, SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string m, SendMessageOptions o) { BroadcastMessage(m, null, o, false); }
		void BroadcastMessage(string m, object v, SendMessageOptions o, bool hasArg)
		{
			Engine.Send(transform.AllInTree().Select(t => t.gameObject), m, v, hasArg, o);
		}
		public void SendMessageUpwards(string m, object v, SendMessageOptions o) { SendMessageUpwards(m, v, o, true); }
		void SendMessageUpwards(string m, object v, SendMessageOptions o, bool hasArg)
		{
			var list = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) list.Add(t.gameObject);
			Engine.Send(list, m, v, hasArg, o);
		}

		public static GameObject Find(string path)
		{
			// A leading slash is simply dropped here, so the first name of the path need not be a
			// root object, whereas Unity matches only objects without a parent then.
			if (path.StartsWith("/")) path = path.Substring(1);
			string[] parts = path.Split('/');
			foreach (GameObject g in all)
			{
				if (g.destroyed || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				Transform t = g.transform; bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined yields an empty array here, whereas Unity throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		}

		/// <summary>
		/// The MeshFilter gets no mesh here, while Unity's primitives come with their built-in mesh
		/// assigned; this enum also has only three of Unity's shapes.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var g = new GameObject(type.ToString());
			g.AddComponent<MeshFilter>();
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule) g.AddComponent<CapsuleCollider>();
			else g.AddComponent<BoxCollider>();
			return g;
		}

		internal GameObject CloneTree(Dictionary<object, object> map, Transform parent)
		{
			var g = (GameObject)ShallowCopy(map);
			g.components = new List<Component>();
			g.wasActive = false; g.dontDestroy = false;
			all.Add(g);
			foreach (Component c in components)
			{
				Component cc = (Component)c.ShallowCopy(map);
				cc.go = g;
				cc.OnCloned();
				g.components.Add(cc);
			}
			Transform tr = g.transform;
			tr.parent_ = parent;
			if (parent != null) parent.children.Add(tr);
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.CloneTree(map, tr);
			return g;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			bool wasOn = wasActive;
			foreach (Transform ch in transform.children.ToArray()) ch.gameObject.DestroyNow();
			if (wasOn) foreach (Component c in components.ToArray()) c.Deactivate();
			foreach (Component c in components.ToArray()) c.OnDestroyed();
			foreach (Component c in components) c.destroyed = true;
			transform.SetParentRaw(null);
			destroyed = true;
			all.Remove(this);
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cube }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
