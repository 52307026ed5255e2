/*
 * Checks the parent lock, the parents pages and their links by running the Player with scripts
 * built around Unlock and TapsAsked. The lock shows the tap count only as a word. So those helpers
 * first play the same commands in a separate folder to read that word, then play again with that
 * many taps. Assertions read the output with Found, InOrder and occurrence counts taken from
 * Split.
 */
using System.IO;
using System.Linq;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The parent lock, the parents pages, the full-version page and the social links.</summary>
	public class ParentsTests
	{
		private const string Intro = "wait 6; tap PlayButton; wait 6;";

		[Fact]
		public void TheLockOpensForTheNumberOfTapsAskedAndTellsItsTargetOnce()
		{
			string output = Unlock(NewDataFolder(), Intro, "AddBannerButton", "wait 5; look; tap FullVersionButton; tap BackButton; wait 5");

			// Split yields one piece more than there are matches, so Length - 1 counts them and
			// Length - 2 == 1 demands exactly two loading and two empty scenes in this run.
			Assert.Equal(1, output.Split("Parent lock is unlocked!").Length - 1);
			Assert.Equal(1, output.Split("scene: loading (additive)").Length - 2);
			Assert.Equal(1, output.Split("scene: empty").Length - 2);
			InOrder(output, "scene: fullVersion", "> tap FullVersionButton", "url: http://www.brightgames.example", "> tap BackButton", "scene: main");
		}

		[Fact]
		public void ATapTooManyOrALongPauseClosesTheLockAndTheCloseButtonGivesTheBuildingBack()
		{
			string folder = NewDataFolder();
			// TapsAsked reads the number in its own run; a fresh run then taps one more than
			// asked, which must close the lock, and a second try taps once and pauses three
			// seconds.
			int taps = TapsAsked(folder, Intro + "tap AddBannerButton;");
			string output = Play(Intro + "tap AddBannerButton; wait 1; repeat " + (taps + 1) + " tap TapArea; wait 2; look; tap AddBannerButton; wait 1; tap TapArea; wait 3; look;"
				+ "tap HomeButton; wait 2; tap ParentsButton; wait 1; tap CloseButton; wait 1; tap PlayButton; wait 3; look");

			Assert.DoesNotContain("Parent lock is unlocked!", output);
			Assert.Contains("Parent lock is locked!", output);
			string[] screens = Found(output, "on the screen");
			Assert.DoesNotContain("TapArea", screens[0]);
			Assert.DoesNotContain("TapArea", screens[1]);
			Assert.Contains("DishBin1", screens[2]);
			Assert.Contains("Panda", screens[2]);
		}

		[Fact]
		public void ALockClosedOnTheRoadBeforeTheFirstIntroLeavesTheBuildingFreeToScroll()
		{
			string output = Play("wait 6; tap ParentsButton; wait 1; tap CloseButton; wait 1; tap PlayButton; wait 7; drag Table1 Table1@0,-4; wait 2; find Main Camera");

			// Dragging Table1 four units down must scroll the camera from y 0 to y 10, even though
			// the lock was closed on the road earlier.
			Assert.Equal("at (0.0, 10.0, -10.0)", Found(output, "Main Camera").Single());
		}

		[Fact]
		public void ThePromotionSwitchedOffKeepsThePromoTileOutOfMainAcrossARestartAndTheParentsPageOpensItsLinks()
		{
			string folder = NewDataFolder();
			string first = Unlock(folder, "wait 6;", "ParentsButton", "wait 5; find text; tap promotiontoggle; wait 1; tap ReviewUsButton; tap SubscribeButton; tap HomeButton; wait 5");
			string requests;
			// One server serves both runs: the first uses the folder where promotion was switched
			// off, the second a fresh folder, so only screens[1] may show the promotion tile.
			string main = WithServer(server => PlayIn(folder, Intro + "look", "--server", server) + PlayIn(NewDataFolder(), Intro + "look", "--server", server), out requests);
			string again = Unlock(folder, "wait 6;", "ParentsButton", "wait 5; find text");

			string[] screens = Found(main, "on the screen");
			Assert.DoesNotContain("ScreenPromotion", screens[0]);
			Assert.Contains("ScreenPromotion", screens[1]);

			InOrder(first, "scene: parents", "> tap promotiontoggle", "saved: PlayerPrefs.txt", "url: http://www.brightgames.example/review?pid=other_Desktop&gid=3",
				"url: http://www.brightgames.example/subscribe", "scene: main");
			Assert.EndsWith("text \"On\"", Found(first, "text").Single());
			Assert.EndsWith("text \"Off\"", Found(again, "text").Single());
		}

		[Fact]
		public void ALinkSavedFromTheServerReplacesTheButtonsOwnAndOnAndroidTheLikeButtonOpensItsPage()
		{
			string folder = NewDataFolder();
			// The stored link, percent-encoded after a tab, must be opened decoded in place of the
			// subscribe button's own link.
			File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), "subscribeLink\thttp%3A%2F%2Fserver.example%2Fsubscribe\n");
			string output = PlayIn(folder, "wait 1; tap ReviewUs; tap Subscribe", "--scene", "parentsPage2");
			string like = Unlock(NewDataFolder(), "wait 6;", "ParentsButton", "wait 5; tap LikeButton", "--platform", "Android");

			InOrder(output, "url: http://www.brightgames.example/review", "url: http://server.example/subscribe");
			Assert.Contains("url: http://facebook.gamehouse.example", like);
		}

		[Fact]
		public void TheSecondParentsPageAppliesItsStoredMusicAndTheSoundSwitchToMainSavesThePromotionSwitchAndItsHomeButtonReturns()
		{
			string output = Play("wait 1; find HomeButton; tap soundtoggle; tap promotiontoggle; wait 1; tap HomeButton; wait 8; tap PlayButton; wait 8", "--scene", "parentsPage2");

			Assert.StartsWith("at (5.2,", Found(output, "HomeButton").Single());
			// After the sound switch, the music in main and the car sound after Play must both
			// print volume 0.00.
			InOrder(output, "> tap promotiontoggle", "saved: PlayerPrefs.txt", "> tap HomeButton", "scene: main", "sound: M4STARTSCREENMUSIC (loop) (volume 0.00)",
				"> tap PlayButton", "sound: S062CARSTOP (volume 0.00)");
			Assert.DoesNotContain("error:", output);
		}
	}
}
