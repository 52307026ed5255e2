// Set-ups of the scenes that take the player from one scene to another: the loading curtain
// ("loading", added on top), the scene that empties the old one ("empty") and the back button
// that is added on top of a mini-game ("backbutton").
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class LoadingScenes
	{
		public static void Loading()
		{
			GameObject curtain = Obj("LoadingScreen", null, 0, 0, -8);
			Speaker(curtain);
			Add<Animation>(curtain, a => a.playAutomatically = false);
			Clip(curtain, "LoadingIn", 1f);
			Clip(curtain, "LoadingOut", 1f);
			Add<LoadingScreenBehaviour>(curtain, l => { l.loadingClip = Sound("S078LOADINGCURTAINSOUND"); l.closeLoadingClip = Sound("LoadingCurtainOpen"); });
		}

		public static void Empty()
		{
		}

		/// <summary>
		/// The button has its own camera, far from every scene's objects; a tap is a ray from that
		/// camera through the button's collider.
		/// </summary>
		public static void BackButton()
		{
			GameObject back = Obj("BackButton", null, 100, 100, -10);
			Add<Camera>(back);
			Add<BoxCollider>(back, b => { b.center = new Vector3(-5.8f, 4.2f, 10); b.size = new Vector3(1.2f, 1.2f, 1); });
			Add<AllBackButtonBehaviour>(back);
		}
	}
}
