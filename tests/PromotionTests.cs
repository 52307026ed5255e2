/*
 * These tests drive the game with scripted command strings of waits, taps, drags and finds, then
 * check the transcript it prints. Some runs also check the request log of a local server. Several
 * tests run two scripts on the same data folder, so the second run sees what the first one saved.
 * The checks cover the promotion tile, the session time, the expansion-file start-up, texts in
 * another language and the sticker book. Most checks look at the order of transcript lines or at
 * the values that find reports.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>Cross-promotion with the stand-in game server, the expansion-file start-up, languages and the sticker book.</summary>
	public class PromotionTests
	{
		/// <summary>
		/// The shared prefix waits, taps PlayButton and waits again, so that the commands after it
		/// run past the opening screens.
		/// </summary>
		private const string Intro = "wait 6; tap PlayButton; wait 6;";

		/// <summary>
		/// Splitting on '\n' leaves any '\r' at the end of a line, which does not affect
		/// StartsWith. Only GET lines for the helper action are kept, in log order, so index 0 is
		/// the earliest request.
		/// </summary>
		private static string[] Requests(string serverLog)
		{
			return serverLog.Split('\n').Where(l => l.StartsWith("GET /gameserver/Helper.action")).ToArray();
		}

		[Fact]
		public void ThePromoTileIsFilledFromTheServerANewUuidIsAcknowledgedOnceAndTheTileLeadsToThePromotedGame()
		{
			string folder = NewDataFolder();
			string log;
			// Both runs use one folder, so the uuid that the first run receives is still there for
			// the second run's requests.
			string output = WithServer(server =>
			{
				string first = PlayIn(folder, Intro + "find ScreenPromotion/PromotionalImage; find ScreenPromotion/Text; look", "--server", server);
				return first + Unlock(folder, Intro, "ScreenPromotion", "wait 5; tap PromotedGame; tap CrossButton; wait 5", "--server", server);
			}, out log);

			Assert.EndsWith("texture 32x32", Found(output, "PromotionalImage").First());
			Assert.EndsWith("text \"More games\"", Found(output, "Text").First());
			Assert.Contains("ScreenPromotion", Found(output, "on the screen").First());
			// The promoted game's url must appear after its tap, and the main scene must come back
			// after the cross button is tapped.
			InOrder(output, "scene: Crosspromotion", "> tap PromotedGame", "url: http://www.brightgames.example/more?gid=3", "> tap CrossButton", "scene: main");
			string[] requests = Requests(log);
			// The first request goes out before any uuid is known, the uuid is acknowledged
			// exactly once, and the last request carries it.
			Assert.DoesNotContain("uuid=", requests[0]);
			Assert.Single(requests.Where(r => r.Contains("ack=true")));
			Assert.Contains("uuid=", requests.Last());
		}

		[Fact]
		public void TheSessionTimeSavedWhenTheGameIsSentToTheBackgroundReachesTheServer()
		{
			string folder = NewDataFolder();
			string log;
			WithServer(server => PlayIn(folder, "wait 6; pause; resume; wait 2; pause; resume; quit", "--server", server) + PlayIn(folder, "wait 6", "--server", server), out log);

			// Acknowledgement requests are dropped, so index 0 is the first run's request and
			// index 1 the second run's. Only the second one carries the session time saved while
			// paused.
			string[] requests = Requests(log).Where(r => !r.Contains("ack=true")).ToArray();
			Assert.DoesNotContain("sessiontime", requests[0]);
			Assert.Contains("&sessiontime=", requests[1]);
		}

		[Fact]
		public void OnTheGooglePlayBuildMainWaitsForTheExpansionFileToBeDownloaded()
		{
			// Here the expansion file exists before start-up, so main loads at once and no store
			// download is asked for.
			string present = NewDataFolder();
			Directory.CreateDirectory(Path.Combine(present, "obb"));
			File.WriteAllText(Path.Combine(present, "obb", "main.1.com.example.restaurant.obb"), "");
			string ready = PlayIn(present, "wait 5", "--build", "googleplay");
			string later = NewDataFolder();
			// The first script runs before the file exists. The file is then written between the
			// steps, and resume lets main load.
			string downloaded = PlayInSteps(later, new[] { "--build", "googleplay" }, "wait 5; find DownloaderText",
				() => File.WriteAllText(Path.Combine(later, "obb", "main.1.com.example.restaurant.obb"), ""), "resume; wait 2");
			// With the expansion option set to none, start-up stops at the storage message and
			// never reaches main.
			string none = Play("wait 5; find DownloaderText", "--build", "googleplay", "--expansion", "none");

			Assert.Contains("scene: main", ready);
			Assert.DoesNotContain("store:", ready);
			InOrder(downloaded, "store: expansion file download requested: main.1.com.example.restaurant.obb", "text \"Downloading the pictures", "> resume", "scene: main");
			Assert.Contains("text \"The game needs external storage", Found(none, "DownloaderText").Single());
			Assert.DoesNotContain("scene: main", none);
		}

		[Fact]
		public void TextsInAnotherDeviceLanguageFallBackToEnglishAndTheBlankedTextStaysBlank()
		{
			// With German as the device language, these texts are expected to show the English
			// wording.
			string parents = Play("wait 1; find Title; find text", "--scene", "parents", "--language", "German");
			string page = Play("wait 1; find FullVersionText; find FullVersionLabel", "--scene", "fullVersion", "--language", "German");

			Assert.EndsWith("text \"For parents\"", Found(parents, "Title").Single());
			Assert.EndsWith("text \"On\"", Found(parents, "text").Single());
			Assert.EndsWith("text \"\"", Found(page, "FullVersionText").Single());
			// The doubled backslash matches the transcript, which prints line breaks in a text as
			// a backslash followed by n.
			Assert.EndsWith("text \"Get all the\\ndishes of the full\\nversion\"", Found(page, "FullVersionLabel").Single());
		}

		[Fact]
		public void AfterAMealARewardStickerIsPlacedInTheBookAndIsThereWithItsPictureWhenTheBookOpensAfterTheNextMealInPlaceOfTheBackButton()
		{
			// The guest's first meal opens the book. Reward1 is dragged a little and dropped, and
			// reward2 is placed on area1 and saved. The yogurt game then leads to a second meal,
			// where the book shows the saved sticker.
			string output = PlayIn(GuestWaitingFor("miniGame06Yogurt"), "wait 1; drag Eating_Soup(Clone) Mouth; wait 7; drag reward1 reward1@4,0; find reward1; find reward2;"
				+ "drag reward2 area1; tap backButton; wait 5; tap PlayButton; wait 6; tap *Table(Clone); wait 5; drag YogurtBottle MixerEntrance; wait 2;"
				+ "drag PlateKiwi MixerEntrance; wait 3; tap MixerButton; wait 12; drag Drinking_Kiwi(Clone) Mouth; wait 9; find BookReward(Clone); tap BackButton", "--scene", "miniGame15Eating");

			InOrder(output, "log: showBook", "> drag reward1", "sound: StickerDrop", "> drag reward2 area1", "sound: StickerPlaced", "log: save sticker", "> tap backButton",
				"scene: main", "scene: miniGame15Eating", "log: showBook");
			Assert.StartsWith("at (497.0, 496.0", Found(output, "reward1").Single());
			// In the second book BackButton is reported as none, because the sticker appears in
			// its place.
			Assert.Equal("none", Found(output, "BackButton").Single());
			string placed = Found(output, "BookReward(Clone)").Single();
			Assert.StartsWith("at (497.5, 500.5", placed);
			string chosen = Found(output, "reward2").Single();
			// The placed sticker's description must end with the same text, from "showing" onward,
			// as the chosen reward2, so it shows the same picture.
			Assert.EndsWith(chosen.Substring(chosen.IndexOf("showing")), placed);
		}
	}
}
