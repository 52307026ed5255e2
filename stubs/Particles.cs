// Stand-in for the Unity engine: the legacy particle system. State only: whether it emits.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;

		/// <summary>Nothing is drawn, so no particle is made.</summary>
		public void Emit() { }

		public void Emit(int count) { }

		public void ClearParticles() { }
	}

	public sealed class ParticleAnimator : Component
	{
		public Color[] colorAnimation = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white };
	}
}
