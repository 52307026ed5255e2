// Stand-in for the Unity engine: renderers. State only; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
