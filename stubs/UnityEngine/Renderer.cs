// Part of the headless stand-in of the engine: renderers hold their state only; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared, own;
		public bool enabled = true;

		public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
		// Unity copies the shared material on first access, so changes stay on this renderer.
		public Material material
		{
			get
			{
				if (own == null)
				{
					own = shared != null ? new Material(shared) : new Material((Shader)null);
					own.name = (shared != null ? shared.name : "Default-Diffuse") + " (Instance)";
					shared = own;
				}
				return own;
			}
			set { sharedMaterial = value; }
		}
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		internal override void OnCloned() { if (own != null) shared = own = new Material(own) { name = own.name }; }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class MeshFilter : Component { }

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
}
