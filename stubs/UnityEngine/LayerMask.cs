// Part of the headless stand-in of the Unity engine API.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }

		/// <summary>
		/// Unity offers no such call; its layer names come from the project settings.
		/// </summary>
		public static void SetLayerName(int layer, string layerName)
		{
			if (layer < 0 || layer > 31) throw new ArgumentOutOfRangeException("layer");
			s_Names[layer] = layerName ?? "";
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			return Array.IndexOf(s_Names, layerName);
		}
	}
}
