// Stand-in for the Unity engine: text on the screen. State only.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Material material = new Material("");
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Font font = new Font();
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
	}
}
