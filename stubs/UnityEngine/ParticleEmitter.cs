// Part of the headless stand-in of the engine: particle emitters hold their state only.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEnergy = 3f;
	}
}
