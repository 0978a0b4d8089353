// Part of the headless stand-in of the engine: materials and shaders hold their state only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader; color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
			props = new Dictionary<string, object>(source.props);
			name = source.name;
		}

		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { if (propertyName == "_MainTex") mainTexture = texture; else props[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return propertyName == "_MainTex" ? mainTexture : props.TryGetValue(propertyName, out object t) ? t as Texture : null; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader() { }
		/// <summary>A placeholder shader named so; the same one for the same name.</summary>
		public static Shader Find(string name)
		{
			// Any name yields a shader here, while Unity returns null for a shader it cannot find.
			if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}
}
