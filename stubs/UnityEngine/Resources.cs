// Headless stand-in of the engine: assets by path; there are none here, so each is a blank placeholder named for it.
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Texture2D)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (type == typeof(Object) || typeof(Texture).IsAssignableFrom(type)) o = new Texture2D(4, 4);
			else if (type == typeof(AudioClip)) o = new AudioClip();
			else if (type == typeof(Material)) o = new Material((Shader)null);
			else return null;
			o.name = path;
			return o;
		}
	}
}
