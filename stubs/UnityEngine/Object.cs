// Headless stand-in of the engine: the base of every engine object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal bool destroyed;
		internal int id = nextId++;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }
		public HideFlags hideFlags;
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t)
		{
			if (!o) return;
			if (t <= 0f) Engine.destroyQueue.Add(o);
			else Engine.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, o));
		}
		public static void DestroyImmediate(Object o) { if (o) o.DestroyNow(); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g) g.transform.root.gameObject.dontDestroy = true;
		}
		internal virtual void DestroyNow() { destroyed = true; }

		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type t)
		{
			var list = new List<Object>();
			foreach (GameObject g in GameObject.all.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) list.Add(g);
				foreach (Component c in g.components)
					if (!c.destroyed && t.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
			}
			return list.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Only a shallow copy: reference fields, such as a material's property table, stay
				// shared with the original, while Unity's copy is independent.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = nextId++;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = src.CloneTree(map, null);
			foreach (var kv in map.ToList()) Remap(kv.Value, map);
			clone.name = src.name + "(Clone)";
			if (pos.HasValue) clone.transform.position = pos.Value;
			if (rot.HasValue) clone.transform.rotation = rot.Value;
			clone.BecameActive();
			return (Object)map[original];
		}

		internal Object ShallowCopy(Dictionary<object, object> map)
		{
			Object c = (Object)MemberwiseClone();
			c.id = nextId++;
			map[this] = c;
			return c;
		}

		static void Remap(object o, Dictionary<object, object> map)
		{
			for (Type t = o.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "components" || f.Name == "children" || f.Name == "go" || f.Name == "parent_") continue;
					object v = f.GetValue(o);
					if (v == null) continue;
					if (v is Object && map.TryGetValue(v, out object r)) f.SetValue(o, r);
					else if (v is Array a && !(v is string) && a.Rank == 1)
					{
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							object e = copy.GetValue(i);
							if (e is Object && map.TryGetValue(e, out object re)) copy.SetValue(re, i);
						}
						f.SetValue(o, copy);
					}
					else if (v is IList l && v.GetType().IsGenericType && !(v is Array))
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in l) copy.Add(e is Object && map.TryGetValue(e, out object re) ? re : e);
						f.SetValue(o, copy);
					}
				}
		}
	}

	/// <summary>
	/// Unity's HideFlags names flags such as HideInHierarchy and DontSave; this enum has no
	/// members.
	/// </summary>
	public enum HideFlags { }
}
