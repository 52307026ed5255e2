// Stand-in for the Unity engine: particles. State only.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
	}
}
