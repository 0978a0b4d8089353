// Part of the headless stand-in of the engine: lights hold their state only.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float range = 10f;
	}
}
