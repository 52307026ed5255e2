/*
 * Drives the game through PlayerRun and checks the main building from its printed lines and its
 * save file. Each test starts the Player in a fresh data folder, or in one holding a save built
 * with SaveFile and Guest, and sends a command script. It then reads the output three ways: Found
 * for positions and screens, InOrder for sequences of sounds, scenes and taps, and Save for the
 * XML the game wrote. The constants are script fragments that must be joined in the order the game
 * needs: the intro, then seating the guest, then moving it to a chair.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The main building: the intro, guests arriving, sitting, moving to chairs, playing, and the save file.</summary>
	public class MainBuildingTests
	{
		/// <summary>The intro from the start screen; the first guest's car has arrived by its end.</summary>
		private const string Intro = "wait 6; tap PlayButton; wait 10;";
		private const string SeatTheGuest = "tap CarSet; wait 1;";
		/// <summary>
		/// Only meaningful after SeatTheGuest: it taps the seated guest, and the two-second wait
		/// covers its walk to a chair.
		/// </summary>
		private const string MoveTheGuestToAChair = "tap *FullPrefab(Clone); wait 2;";
		/// <summary>The seed with which the first guest gets a chair on the first floor.</summary>
		private static readonly string[] FirstFloorChair = { "--seed", "1" };

		/// <summary>
		/// The camera is found four times: at x -20 on the road before Play, x 0 in the building,
		/// -20 after Home and 0 after Play again, so the list must match in exactly that order.
		/// </summary>
		[Fact]
		public void TheIntroTakesTheCameraIntoTheBuildingAndHomeAndPlayMoveItBetweenRoadAndBuilding()
		{
			string output = PlayerRun.Play("wait 6; find Main Camera; tap PlayButton; wait 6; find Main Camera; look;"
				+ "tap HomeButton; wait 2; find Main Camera; tap PlayButton; wait 2; find Main Camera");

			Assert.Equal(new[] { "at (-20.0, 0.0, -10.0)", "at (0.0, 0.0, -10.0)", "at (-20.0, 0.0, -10.0)", "at (0.0, 0.0, -10.0)" }, Found(output, "Main Camera"));
			Assert.Contains("AddBannerButton", Found(output, "on the screen")[0]);
			InOrder(output, "> tap HomeButton", "sound: M4STARTSCREENMUSIC", "> tap PlayButton", "sound: M2MAINBUILDINGBACKGROUNDMUSIC");
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void AGuestArrivesByCarAndTakesTheFirstFreeSeatWhenTheCarIsTapped()
		{
			// A fresh folder has no save, so the guest must take seat 1, the first free one.
			string folder = PlayerRun.NewDataFolder();
			string output = PlayerRun.PlayIn(folder, Intro + SeatTheGuest);

			InOrder(output, "sound: S062CARSTOP", "sound: S062DOOROPEN", "> tap CarSet", " hungry", "saved: gameData.xml");
			XElement guest = Save(folder).Root.Element("onSit").Elements().Single();
			Assert.Equal("1", guest.Attribute("sitId").Value);
		}

		[Fact]
		public void ASeatedGuestTappedGoesToAChairWithTheThinkingCloudOfItsGame()
		{
			string folder = PlayerRun.NewDataFolder();
			string output = PlayerRun.PlayIn(folder, Intro + SeatTheGuest + MoveTheGuestToAChair + "find ThinkingCloudIcon");

			XElement guest = Save(folder).Root.Element("inChair").Elements().Single();
			// A guest on a seat carries chairId -1, as the seated guest written in the save-file
			// test shows, so any other value means a chair was given.
			Assert.NotEqual("-1", guest.Attribute("chairId").Value);
			Assert.Empty(Save(folder).Root.Element("onSit").Elements());
			Assert.Contains("showing " + guest.Attribute("gameType").Value + " frame 0", Found(output, "ThinkingCloudIcon")[0]);
			InOrder(output, "> tap *FullPrefab(Clone)", " happy", "saved: gameData.xml");
		}

		[Fact]
		public void AGuestAtAChairStartsItsMiniGameThroughTheLoadingScreenAndTheBackButtonReturns()
		{
			string folder = PlayerRun.NewDataFolder();
			// The back button is tapped before the mini-game is finished, so no completion may be
			// logged and the look must show the guest's table again.
			string output = PlayerRun.PlayIn(folder, Intro + SeatTheGuest + MoveTheGuestToAChair + "tap *Table(Clone); wait 4; tap BackButton; wait 4; look");

			string game = Save(folder).Root.Element("inChair").Elements().Single().Attribute("gameType").Value;
			// Both ways pass through the additive loading scene and the empty scene; the game's
			// scene name is read from the save so the check holds for whatever game the guest got.
			InOrder(output, "> tap *Table(Clone)", "scene: loading (additive)", "scene: empty", "scene: " + game, "scene: backbutton (additive)",
				"> tap BackButton", "scene: loading (additive)", "scene: empty", "scene: main");
			Assert.Contains("Table(Clone)", Found(output, "on the screen")[0]);
			Assert.DoesNotContain("mini-game completed", output);
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheDebugButtonChoosesTheGuestsGameTheDishBinStartsWashingAndATableTapSaves()
		{
			// The seed puts the guest on the first floor, so Table1 and DishBin1 are on screen
			// without scrolling; the debug button comes before the table tap so its override
			// applies to the game that table starts.
			string output = PlayerRun.Play(Intro + SeatTheGuest + MoveTheGuestToAChair
				+ "tap Debug05Soup; tap *Table(Clone); wait 4; tap BackButton; wait 4; tap Table1; tap DishBin1; wait 4", FirstFloorChair);

			InOrder(output, "log: override: 05Soup", "scene: miniGame05Soup", "scene: main", "> tap Table1", "saved: gameData.xml",
				"> tap DishBin1", "scene: miniGame07Washing", "scene: backbutton (additive)");
		}

		[Fact]
		public void OnAndroidTheBackKeyLeavesAMiniGameClosesTheLockGoesToTheRoadAndThenQuits()
		{
			// Four escapes, each with its own effect: leave the mini-game, close the lock opened
			// by AddBannerButton, send the camera to the road, then quit as the last printed line.
			// The seed is passed as two loose strings because params takes one flat array.
			string output = PlayerRun.Play(Intro + SeatTheGuest + MoveTheGuestToAChair
				+ "tap *Table(Clone); wait 4; key escape; wait 4; tap AddBannerButton; wait 1; look; key escape; wait 1; look;"
				+ "key escape; wait 2; find Main Camera; key escape; wait 1", "--platform", "Android", FirstFloorChair[0], FirstFloorChair[1]);

			InOrder(output, "scene: backbutton (additive)", "> key escape", "scene: loading (additive)", "scene: main");
			string[] screens = Found(output, "on the screen");
			Assert.Contains("TapArea", screens[0]);
			Assert.DoesNotContain("TapArea", screens[1]);
			Assert.Equal("at (-20.0, 0.0, -10.0)", Found(output, "Main Camera").Single());
			Assert.EndsWith("quit: the game quits", output.Trim());
		}

		[Fact]
		public void TheSaveFileBringsBackTheGuestsOnTheirSeatsAndChairsAndTheDirtyPlatesAndIsWrittenTheSameAgain()
		{
			string folder = PlayerRun.NewDataFolder();
			// The seated guest has chairId -1, the other sits at chair 2; floor 0 is the saved
			// camera floor and plate 2 is dirty.
			string seated = Guest(0, "Cat", "miniGame06Yogurt", 0, 2, -1);
			string atChair = Guest(1, "Cow", "miniGame05Soup", 1, 2, 2);
			File.WriteAllText(Path.Combine(folder, "gameData.xml"), SaveFile(seated, atChair, 0, "<Plate id=\"2\" />"));

			// The finds run before Play, so guests and plates must already be placed from the
			// save; the Table1 tap then makes the game write the save again.
			string output = PlayerRun.PlayIn(folder, "wait 6; find CatFullPrefab(Clone); find CowTable(Clone); find Plate2; find Plate0;"
				+ "tap PlayButton; wait 6; tap Table1");

			Assert.Equal("at (3.5, -2.8, 0.0)", Found(output, "CatFullPrefab(Clone)").Single());
			Assert.Equal("at (-3.0, 11.2, 0.0)", Found(output, "CowTable(Clone)").Single());
			Assert.EndsWith("showing Plate frame 1", Found(output, "Plate2").Single());
			Assert.EndsWith("showing Plate frame 0", Found(output, "Plate0").Single());
			XElement root = Save(folder).Root;
			// Attributes are compared as strings in order, so the rewritten save must keep each
			// name, value and their order.
			Assert.Equal(XElement.Parse(seated).Attributes().Select(a => a.ToString()), root.Element("onSit").Elements().Single().Attributes().Select(a => a.ToString()));
			Assert.Equal(XElement.Parse(atChair).Attributes().Select(a => a.ToString()), root.Element("inChair").Elements().Single().Attributes().Select(a => a.ToString()));
			Assert.Equal("2", root.Element("dirtyPlates").Elements().Single().Attribute("id").Value);
		}

		[Fact]
		public void WhenTheGuestsHoldEveryGameTheNextGuestStillGetsOneAndIsAnotherAnimal()
		{
			string folder = PlayerRun.NewDataFolder();
			string chairs = Guest(0, "Bear", "miniGame05Soup", 0, 1, 1) + Guest(1, "Cat", "miniGame06Yogurt", 1, 2, 2) + Guest(2, "Cow", "miniGame08ScrambleEgg", 2, 3, 3);
			File.WriteAllText(Path.Combine(folder, "gameData.xml"), SaveFile("", chairs, 0, ""));

			string output = PlayerRun.PlayIn(folder, Intro + SeatTheGuest);

			Assert.DoesNotContain("error:", output);
			// The animal is read from its hungry sound; without that sound the group is empty,
			// which the next check also rejects.
			string newcomer = Regex.Match(output, "sound: (\\w+) hungry").Groups[1].Value;
			Assert.DoesNotContain(newcomer, new[] { "", "Bear", "Cat", "Cow" });
			XElement guest = Save(folder).Root.Element("onSit").Elements().Single();
			Assert.Equal(newcomer, guest.Attribute("type").Value);
			Assert.NotEqual("miniGame07Washing", guest.Attribute("gameType").Value);
		}
			/// <summary>Guests at chair 0 (floor 0, a cat) and chair 2 (floor 1, a cow), plate 2 dirty, the camera last on that floor.</summary>
		private static string GuestsOnTwoFloors(int floor)
		{
			string folder = PlayerRun.NewDataFolder();
			// The cow sits at seat 1 and chair 2, the cat at seat 2 and chair 0.
			string chairs = Guest(0, "Cow", "miniGame05Soup", 0, 1, 2) + Guest(1, "Cat", "miniGame06Yogurt", 1, 2, 0);
			File.WriteAllText(Path.Combine(folder, "gameData.xml"), SaveFile("", chairs, floor, "<Plate id=\"2\" />"));
			return folder;
		}

		/// <summary>
		/// Dragging Floor1 three units downward scrolls to the floor above; the Floor2 drags in
		/// later tests move between the upper floors the same way.
		/// </summary>
		private const string UpOneFloor = "drag Floor1 Floor1@0,-3; wait 2;";

		[Fact]
		public void ADirtyPlateOnTheSecondFloorIsCleanedOnlyWithinTheReachOfItsBinAndTheGuestCheers()
		{
			string folder = GuestsOnTwoFloors(1);
			// The plate is first dropped 4 units right of its bin, outside its reach, then 3 units
			// right, inside it; a find follows each drop.
			string output = PlayerRun.PlayIn(folder, Intro + UpOneFloor + "drag Plate2 DishBin2@4,0; find Plate2; drag Plate2 DishBin2@3,0; find Plate2; find DishBin2");

			string[] plate = Found(output, "Plate2");
			Assert.EndsWith("showing Plate frame 1", plate[0]);
			Assert.EndsWith("showing Plate frame 0", plate[1]);
			Assert.EndsWith("showing Fill frame 1", Found(output, "DishBin2").Single());
			InOrder(output, "> drag Plate2 DishBin2@3,0", "sound: S064PLATEONDIRTYPLATESTAND", "sound: Cow happy", "saved: gameData.xml");
			Assert.Empty(Save(folder).Root.Element("dirtyPlates").Elements());
			Assert.DoesNotContain("scene: loading", output);
		}

		[Fact]
		public void TrashDroppedInTheBinsMouthIsEatenTheFourthCheersTheFloorAndEachEmptiedBinFillsAgain()
		{
			// The first drop lands beside the mouth at -4,-2; it must not scroll the camera, and
			// the piece must stay where released after 0.5 and 3 seconds. Then four pieces go into
			// each floor's bin, 20 seconds pass, and the last drag scrolls back down.
			string output = PlayerRun.PlayIn(GuestsOnTwoFloors(0), Intro + "drag TrashPiece(Clone) TrashArea1@-4,-2; find Main Camera; wait 0.5; find TrashPiece(Clone); wait 3; find TrashPiece(Clone);"
				+ "repeat 4 drag TrashPiece(Clone) TrashArea1; wait 1; look;" + UpOneFloor + "repeat 4 drag TrashPiece(Clone) TrashArea2 | wait 0.5; look; wait 20; look;"
				+ "drag Floor2 Floor2@0,3; wait 2; look");

			Assert.Equal("at (0.0, 0.0, -10.0)", Found(output, "Main Camera").Single());
			string[] released = Found(output, "TrashPiece(Clone)");
			Assert.Equal(released[0], released[1]);
			Assert.Equal(3, Regex.Matches(output, "sound: S022TRASHBINOPENMOUTH").Count);
			InOrder(output, "> repeat 4", "sound: Cat happy", "sound: S024FROGBURB", "> drag Floor1", "sound: Cow happy", "sound: S024DUCKBURB");
			// The cow sits on the upper floor, so none of its cheers may come before the camera
			// scrolls there.
			Assert.DoesNotContain("Cow happy", output.Substring(0, output.IndexOf("> drag Floor1")));
			// Screens 0 and 1 follow the emptying of each bin; screens 2 and 3 come after the
			// 20-second wait and after scrolling back, when pieces must show again.
			string[] screens = Found(output, "on the screen");
			Assert.DoesNotContain("TrashPiece", screens[0]);
			Assert.DoesNotContain("TrashPiece", screens[1]);
			Assert.Contains("TrashPiece", screens[2]);
			Assert.Contains("TrashPiece", screens[3]);
		}

		[Fact]
		public void TheMouseStealsTheCheeseAndVanishesWhenTappedTheCandlesCheerTheSecondFloorAndTheDroppingSpiderCanBeTapped()
		{
			// The cheese and mouse are on floor 0 and the candles one floor up; the Floor2 drag
			// goes one floor higher, where the spider drops during the 7.7-second wait.
			string output = PlayerRun.PlayIn(GuestsOnTwoFloors(0), Intro + "tap PlateOfCheese; wait 4; tap Mouse; find Mouse;"
				+ UpOneFloor + "tap Candles; find Flame1; drag Floor2 Floor2@0,-3; wait 7.7; find Spider; tap Spider");

			InOrder(output, "> tap PlateOfCheese", "sound: S067MOUSERUNOUT", "sound: S068MOUSEEATINGCHEESE", "> tap Mouse", "sound: MouseTouched",
				"> tap Candles", "sound: S066CANDELON", "sound: Cow happy", "> tap Spider", "sound: SpiderTouched");
			Assert.StartsWith("at (2.4, 24.3,", Found(output, "Spider").Single());
			Assert.Contains("hidden", Found(output, "Mouse").Single());
			Assert.DoesNotContain("hidden", Found(output, "Flame1").Single());
			// Only the candles' floor may cheer, so the cat on floor 0 must stay silent.
			Assert.DoesNotContain("Cat happy", output);
		}
	}
}
