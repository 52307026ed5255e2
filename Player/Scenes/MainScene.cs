// Set-up of the main building ("main").
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class MainScene
	{
		public static void Build()
		{
		}
	}
}
