/*
 * Runs the yogurt, dish-washing and scrambled-egg mini-games by command scripts and checks the
 * log. For whole games it checks sounds, state names and scenes in order; for misplaced drops it
 * checks that nothing is poured, mixed, rinsed or cooked. Some runs start from main with a guest
 * waiting in a written save (GuestWaitingFor with ToTheGuestsGame), some tap through from main,
 * and some open the mini-game's scene directly with --scene. PourTheYogurt, WashPlate and
 * WhiskTheEggs are shared command fragments, and each ends with a wait so the game can react
 * before the next step.
 */
using System.Linq;
using System.Text;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The yogurt, washing and scrambled-egg mini-games.</summary>
	public class GuestGameTests
	{
		private const string PourTheYogurt = "wait 1; drag YogurtBottle MixerEntrance; wait 2;";

		/// <summary>Rubs a plate in the foam row by row, then holds it under the faucet and hands it to the taking hand.</summary>
		private static string WashPlate(int plate, int rows = 6)
		{
			StringBuilder commands = new StringBuilder("press Plate" + plate + ";");
			for (int i = 0; i < rows; i++)
			{
				// With the default six rows the plate is rubbed at heights 2.2, 1.3, 0.4, -0.5,
				// -1.4 and -2.3 relative to itself, changing direction on each row.
				string y = (2.2f - 0.9f * i).ToString(System.Globalization.CultureInfo.InvariantCulture);
				string from = i % 2 == 0 ? "-2.2" : "2.2", to = i % 2 == 0 ? "2.2" : "-2.2";
				commands.Append("move Plate" + plate + "@" + from + "," + y + "; move Plate" + plate + "@" + to + "," + y + ";");
			}
			// After rubbing, the plate is held 7 below the faucet for five seconds and then let go
			// on the taking hand. The concatenation turns the StringBuilder into text.
			return commands + "move Faucet@0,-7; hold 5; move TakingHand; release; wait 2;";
		}

		private const string WhiskTheEggs = "wait 1; press Whisk; move Bowl; hold 6; release; wait 3;";

		[Fact]
		public void AGuestsYogurtIsPouredMixedWithTheFruitOfAPlateAndEndsInTheEatingScene()
		{
			string folder = GuestWaitingFor("miniGame06Yogurt");
			string output = PlayIn(folder, ToTheGuestsGame + PourTheYogurt + "drag PlateKiwi MixerEntrance; wait 3; tap MixerButton; wait 12");

			InOrder(output, "scene: miniGame06Yogurt", "sound: S023POURLIQUID", "sound: S003WOODSLIDEIN", "> drag PlateKiwi", "sound: S024ADDFRUITINMILK",
				"sound: S025CLOSEMIXERLID", "> tap MixerButton", "sound: S026STARTMIXING", "sound: S011SPARKLESTAR", "mini-game completed: miniGame06Yogurt",
				"scene: miniGame15Eating");
			// Completing the guest's game must leave the save's inChair element with no children.
			Assert.Empty(Save(folder).Root.Element("inChair").Elements());
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheFruitsLieOnTheirPlateAndTheYogurtBottleAndAPlateDroppedAwayFromTheEntranceAreNotPouredAndTheButtonWaitsForTheLid()
		{
			string output = Play("wait 1; find Kiwi1; find Kiwi2; find Kiwi3; find PlateKiwi/PlateSurface; drag YogurtBottle Mixer@0,-2; wait 2; find YogurtBottle;"
				+ "drag YogurtBottle MixerEntrance; wait 2; tap MixerButton; drag PlateKiwi Mixer@0,-2; wait 3; find PlateKiwi", "--scene", "miniGame06Yogurt");

			// The fruits lie on their plate's surface, within its radius of 0.6.
			foreach (string fruit in new[] { "Kiwi1", "Kiwi2", "Kiwi3" })
			{
				Assert.InRange(Distance(At(Found(output, fruit).Single()), At(Found(output, "PlateSurface").Single())), 0f, 0.65f);
			}

			// The log is cut at the first find because the bottle is later dragged onto
			// MixerEntrance, and that drag may pour.
			Assert.DoesNotContain("S023POURLIQUID", output.Substring(0, output.IndexOf("> find YogurtBottle")));
			Assert.StartsWith("at (-3.0, -2.0", Found(output, "YogurtBottle").Single());
			Assert.StartsWith("at (-3.0, -2.0", Found(output, "PlateKiwi").Single());
			// MixerButton is tapped before any fruit is in, and the kiwi plate then misses the
			// entrance, so neither the fruit sound nor the mixing sound may appear.
			Assert.DoesNotContain("S024ADDFRUITINMILK", output);
			Assert.DoesNotContain("S026STARTMIXING", output);
		}

		[Fact]
		public void TheDishBinsWashingGameTakesEveryPlateThroughFoamFaucetAndHandAndReturnsToMain()
		{
			// Starts from the default scene, and DishBin1 opens the washing game before the three
			// plates are washed in turn.
			string output = Play("wait 6; tap PlayButton; wait 6; tap DishBin1; wait 4; wait 1;" + WashPlate(1) + WashPlate(2) + WashPlate(3) + "wait 5");

			InOrder(output, "scene: miniGame07Washing", "State: InBasin", "TurnOn", "State: GiveToPanda", "State: InBasin", "TurnOn", "State: GiveToPanda",
				"State: InBasin", "TurnOn", "State: GiveToPanda", "State: Completed", "scene: main");
			// One tap-off sound is required for each of the three plates.
			Assert.Equal(3, output.Split("sound: S032WATERTAPOFF").Length - 1);
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void ABackTapWhileTheWashedGameWaitsForItsEndTakesOneCurtainToMain()
		{
			// The back tap comes half a second after the third plate, while the game is finishing
			// on its own.
			string output = Play("wait 6; tap PlayButton; wait 6; tap DishBin1; wait 5;" + WashPlate(1) + WashPlate(2) + WashPlate(3) + "wait 0.5; tap BackButton; wait 6");

			string back = output.Substring(output.IndexOf("> tap BackButton"));
			// Exactly one scene entry logged after the tap may be "empty".
			Assert.Single(Found(back, "scene"), s => s == "empty");
			Assert.Contains("scene: main", back);
		}

		[Fact]
		public void APlateWithTooFewBubblesIsNotRinsedUnderTheFaucet()
		{
			// Three rows rub only the top of the plate (heights 2.2, 1.3 and 0.4) before it goes
			// under the faucet. The rubbing sound must be logged, but the faucet must not turn on.
			string output = Play("wait 1;" + WashPlate(1, 3) + "find Plate1", "--scene", "miniGame07Washing");

			Assert.Contains("sound: S029RUBPLATE", output);
			Assert.DoesNotContain("TurnOn", output);
			Assert.DoesNotContain("State: GiveToPanda", output);
		}

		[Fact]
		public void TheScrambledEggIsWhiskedOiledPouredAndStirredUntilCookedThenEaten()
		{
			// Makes 160 strokes between MainEgg and 7 to its right, with --seed 1 passed to the
			// run. The smoke sound is expected five times on the way to completion.
			string output = Play("wait 6; tap PlayButton; wait 10; tap CarSet; wait 1; tap *FullPrefab(Clone); wait 2; tap Debug08ScrambleEgg; tap *Table(Clone); wait 4;"
				+ WhiskTheEggs + "drag OilBottle FryingOil; wait 3; drag EggBowl FryingOil; wait 4; press WoodenSpoon;"
				+ "repeat 160 move MainEgg | move MainEgg@7,0; release; wait 5", "--seed", "1");

			InOrder(output, "scene: miniGame08ScrambleEgg", "Whisking Complete", "State: StartCookingGame", "> drag OilBottle", "sound: S017ADDSAUCE",
				"State: BringEggLiquid", "> drag EggBowl", "sound: S034EGGINFRYINGPAN", "State: BringFryingShovel", "sound: S035EGGSWITHSMOKE",
				"State: CompletedState", "mini-game completed: miniGame08ScrambleEgg", "scene: miniGame15Eating");
			Assert.Equal(5, output.Split("sound: S035EGGSWITHSMOKE").Length - 1);
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void OilAwayFromThePanIsNotPouredAndAFewStirsDoNotCookTheEgg()
		{
			// Oil dropped 8 left of FryingOil must not pour. With only 40 strokes the smoke sound
			// comes once and the game never reaches CompletedState.
			string output = Play(WhiskTheEggs + "drag OilBottle FryingOil@-8,0; wait 2; find OilBottle; drag OilBottle FryingOil; wait 3; drag EggBowl FryingOil; wait 4;"
				+ "press WoodenSpoon; repeat 40 move MainEgg | move MainEgg@7,0; release; wait 2; find WoodenSpoon", "--scene", "miniGame08ScrambleEgg");

			Assert.DoesNotContain("sound: S017ADDSAUCE", output.Substring(0, output.IndexOf("> find OilBottle")));
			Assert.StartsWith("at (92.0", Found(output, "OilBottle").Single());
			Assert.Equal(1, output.Split("sound: S035EGGSWITHSMOKE").Length - 1);
			Assert.StartsWith("at (", Found(output, "WoodenSpoon").Single());
			Assert.DoesNotContain("CompletedState", output);
		}
	}
}
