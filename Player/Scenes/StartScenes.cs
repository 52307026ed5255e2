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

		/// <summary>
		/// LogoScript loads "main" once the intro clip, which plays by itself, has ended; the Google
		/// Play build holds the expansion-file downloader in its place, which loads "main" once the
		/// app's expansion file is there, and shows its texts meanwhile.
		/// </summary>
		public static void Intro()
		{
			GameObject intro = Obj("Intro");
			Clip(intro, "Intro", 3f);
			if (PlatformChecker.GetPlatform() != DeploymentPlatform.GooglePlay)
			{
				Add<LogoScript>(intro);
				return;
			}
			GameObject text = Obj("DownloaderText", intro, 0, -3f, -1f);
			Picture(text, 8f, 1f);
			Add<tk2dTextMesh>(text);
			Add<ObbDownloader>(intro, o => { o.packageName = Program.AppPackage; o.version = Program.AppVersion; });
		}
	}
}
