// Part of the headless stand-in of the engine: GUITexture and GUIText, placed on the screen by their transform, and the mouse messages they receive.
using System;
using System.Linq;

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		static GUIElement over, pressed;

		/// <summary>The element's rect in screen pixels, origin bottom-left (as Input.mousePosition).</summary>
		public virtual Rect GetScreenRect() { return new Rect(); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }

		/// <summary>The enabled GUITexture/GUIText elements on active objects, back to front (by transform z).</summary>
		public static GUIElement[] AllVisible()
		{
			return GameObject.all.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<GUIElement>().Where(e => !e.destroyed && e.enabled))
				.OrderBy(e => e.transform.position.z).ToArray();
		}

		static void Send(GUIElement e, string message) { if (e) Engine.Send(new[] { e.gameObject }, message, null, false, SendMessageOptions.DontRequireReceiver); }
		/// <summary>Sends OnMouseEnter/Over/Exit/Down/Drag/Up/UpAsButton to the topmost element under the mouse, as the player does before Update.</summary>
		internal static void SendMouseEvents()
		{
			GUIElement hit = AllVisible().LastOrDefault(e => e.HitTest(Input.mousePosition));
			if (Input.GetMouseButtonDown(0)) { pressed = hit; Send(hit, "OnMouseDown"); }
			else if (Input.GetMouseButton(0)) Send(pressed, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0))
			{
				Send(pressed, "OnMouseUp");
				if (pressed && pressed == hit) Send(hit, "OnMouseUpAsButton");
				pressed = null;
			}
			if (over != hit) { Send(over, "OnMouseExit"); Send(hit, "OnMouseEnter"); over = hit; }
			Send(hit, "OnMouseOver");
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// The transform's x, y are fractions of the screen, its scale a size in screens; pixelInset adds pixels.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w * 0.5f + pixelInset.x, p.y * Screen.height - h * 0.5f + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		Material mat;
		public string text = "";
		public Material material { get { return mat ?? (mat = new Material((Shader)null) { name = "Font Material" }); } set { mat = value; } }

		// Anchored at its upper-left corner; each character is taken as 8 by 16 pixels.
		public override Rect GetScreenRect()
		{
			string[] lines = (text ?? "").Split('\n');
			float w = lines.Max(l => l.Length) * 8f, h = lines.Length * 16f;
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height - h, w, h);
		}

		internal override void OnCloned() { if (mat != null) mat = new Material(mat); }
	}
}
