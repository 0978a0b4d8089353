// Part of the headless stand-in of the engine: cameras, with real screen/world conversions (screen origin bottom-left, z = distance along the camera's forward axis).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;

		static IEnumerable<Camera> Enabled()
		{
			foreach (GameObject g in GameObject.all)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Camera cam && !cam.destroyed && cam.enabled) yield return cam;
		}
		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main { get { return Enabled().FirstOrDefault(c => c.go.tag == "MainCamera"); } }
		/// <summary>The enabled cameras on active objects, by depth.</summary>
		public static Camera[] allCameras { get { return Enabled().OrderBy(c => c.depth).ToArray(); } }

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the view's height at the distance z in front of the camera.
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hy = HalfHeight(v.z), hx = hy * aspect;
			return new Vector3((v.x / hx + 1f) * 0.5f * pixelWidth, (v.y / hy + 1f) * 0.5f * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float hy = HalfHeight(position.z), hx = hy * aspect;
			var v = new Vector3((position.x / pixelWidth * 2f - 1f) * hx, (position.y / pixelHeight * 2f - 1f) * hy, position.z);
			return transform.position + transform.rotation * v;
		}
		/// <summary>A ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(p, orthographic ? transform.forward : p - transform.position);
		}
	}
}
