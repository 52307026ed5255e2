// Stand-in for the Unity engine: colliders and rigidbodies.
namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
	}
}
