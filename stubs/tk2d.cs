// Replacement for the 2D Toolkit plug-in (tk2d): sprites. Only what the game's scripts call.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite
{
}
