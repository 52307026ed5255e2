// Stand-in for the Unity engine: sound. Nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
	}
}
