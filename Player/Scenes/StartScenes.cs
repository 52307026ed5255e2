// Set-ups of the start-up scenes: the studio logo and the intro.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class StartScenes
	{
		/// <summary>ZenleTixLogoScript plays its clip, loads "Intro" and fades "LogoComplete" out.</summary>
		public static void Logo()
		{
			GameObject logo = Obj("ZenleTixLogo");
			Add<Animation>(logo, a => a.playAutomatically = false);
			Clip(logo, "LogoAnimation", 2f);
			GameObject complete = Obj("LogoComplete", logo);
			Picture(complete, 4f, 2f, false);
			Add<tk2dSprite>(complete);
			for (int i = 1; i <= 4; i++)
			{
				GameObject piece = Obj("LogoPiece" + i, logo);
				Picture(piece, 1f, 2f);
				Add<tk2dSprite>(piece);
			}
			Add<ZenleTixLogoScript>(logo);
		}

		/// <summary>LogoScript loads "main" once the intro clip, which plays by itself, has ended.</summary>
		public static void Intro()
		{
			GameObject intro = Obj("Intro");
			Clip(intro, "Intro", 3f);
			Add<LogoScript>(intro);
		}
	}
}
