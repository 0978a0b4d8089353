// Part of the headless stand-in of the UnityScript/Boo runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array() { }

		public Array(params object[] values)
		{
			if (values != null) items.AddRange(values);
		}

		public int length
		{
			get { return items.Count; }
			set
			{
				if (value < 0) throw new ArgumentOutOfRangeException("value");
				if (value < items.Count) items.RemoveRange(value, items.Count - value);
				while (items.Count < value) items.Add(null);
			}
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object value) { items.Add(value); }
		public int push(object value) { items.Add(value); return items.Count; }

		public object Shift()
		{
			if (items.Count == 0) return null;
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public string Join(string separator)
		{
			string[] parts = new string[items.Count];
			for (int i = 0; i < parts.Length; i++) parts[i] = items[i] == null ? "" : items[i].ToString();
			return string.Join(separator, parts);
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(RuntimeServices.Coerce(items[i], type), i);
			return result;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		public override string ToString() { return Join(","); }
	}
}
