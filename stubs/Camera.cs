// Stand-in for the Unity engine: cameras.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
