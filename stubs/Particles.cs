// Stand-in for the Unity engine: the legacy particle system. State only: how many particles there are.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		private int count;

		public int particleCount { get { return count; } }

		public void Emit() { count++; }

		public void Emit(int count) { this.count += count; }

		public void ClearParticles() { count = 0; }
	}

	public sealed class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white };
	}
}
