/*
 * Plays the orange juice, chop-and-wok, table-setting and recycling mini-games, entering them from
 * the game-select scene or directly with --scene for the failure cases. Each test checks the
 * printed sounds, states, scenes and positions. The constants hold the steps a game needs before
 * its final moves, so a success test and a failure test can share them.
 */
using System.Linq;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The orange juice, the chop and wok, setting the table and recycling, each reached from the game-select scene.</summary>
	public class PrepAndCleanUpTests
	{
		/// <summary>
		/// Three rounds of 17 knife taps, with the onion opened and its three cut lines tapped in
		/// order between the second and third rounds.
		/// </summary>
		private const string ChopTheVegetables = "wait 3; repeat 17 tap Knife; wait 3; repeat 17 tap Knife; wait 3; tap OnionUpper; wait 1.5;"
			+ "tap OnionCutLine0; wait 0.2; tap OnionCutLine1; wait 0.2; tap OnionCutLine2; wait 3.5; repeat 17 tap Knife; wait 5;";

		/// <summary>
		/// The cloth is pressed, passed over the leftover and four points of the table, then
		/// released before the blue cloth is laid on.
		/// </summary>
		private const string WipeTheTable = "wait 1; press Cloth; move LeftOver; move TableBackground@-4,2; move TableBackground@3,3; move TableBackground@-2,-2;"
			+ "move TableBackground@4,-1; release; wait 2; drag TableClothBlue TableCloth; wait 2;";

		/// <summary>
		/// Waste i goes to bin (i - 1) % 4 + 1, so wastes 1 to 4 fill bins 1 to 4 and wastes 5 to 8
		/// repeat them; for i = 6 that is 5 % 4 + 1 = 2.
		/// </summary>
		private static readonly string Recycle = "wait 4;" + string.Concat(Enumerable.Range(1, 8).Select(i => "drag Waste" + i + " TrashBin" + ((i - 1) % 4 + 1) + ";"));

		[Fact]
		public void TheOrangeIsCutAndBothHalvesSqueezedBeforeTheEatingScene()
		{
			string output = Play("tap miniGameOrangeJuice; wait 2; tap OrangeKnife; wait 4; press OrangeHalf1; move JuicerUpper; hold 4; release; wait 1;"
				+ "press OrangeHalf2; move JuicerUpper; hold 4; release; wait 5", "--scene", "gameSelect");

			InOrder(output, "scene: miniGameOrangeJuice", "sound: S043CUTORANGE", "State: SqueezingOrange", "sound: S044ORANGONJUICER", "sound: S045SQUEEZEORANGE",
				"State: PreSqueeze", "> press OrangeHalf2", "sound: S044ORANGONJUICER", "State: Completed", "scene: miniGame15Eating");
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void AHalfLetGoBesideTheJuicerIsNotSqueezed()
		{
			// The half is let go 5 units above the juicer, so neither juicer sound may play and it
			// must end at x 100.0, y 6.0.
			string output = Play("wait 2; tap OrangeKnife; wait 4; press OrangeHalf1; move JuicerUpper@0,5; hold 3; release; wait 2; find OrangeHalf1",
				"--scene", "miniGameOrangeJuice");

			Assert.DoesNotContain("S044ORANGONJUICER", output);
			Assert.DoesNotContain("S045SQUEEZEORANGE", output);
			Assert.StartsWith("at (100.0, 6.0", Found(output, "OrangeHalf1").Single());
		}

		[Fact]
		public void TheVegetablesAreChoppedThenFriedInTheWokWithOilShovelAndSoySauce()
		{
			// The shovel sweeps eight times from x -3 to 3 across the wok before the soy sauce.
			string output = Play("tap miniGameChopWok;" + ChopTheVegetables + "drag OilBottle WokSurface; wait 3; drag WokPlate1 WokSurface; drag WokPlate2 WokSurface; wait 3;"
				+ "press FryingShovel; repeat 8 move WokSurface@-3,0 | move WokSurface@3,0; release; wait 2; drag SoySauce WokSurface; wait 6", "--scene", "gameSelect");

			InOrder(output, "scene: miniGameChopWok", "sound: S011CHOPCARROT", "sound: S012CHOPMUSHROOM", "> tap OnionUpper", "sound: S013IRONPUTON",
				"> drag OilBottle", "sound: S017ADDSAUCE", "> drag WokPlate2", "sound: S016FRYFOOD", "> drag SoySauce", "sound: S014ADDOIL", "scene: miniGame15Eating");
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheTableIsWipedCoveredAndSetThenTheGameReturnsToMain()
		{
			string output = Play("tap miniGameSetTheTable;" + WipeTheTable + "drag Plate ShadowPlate; wait 1; drag Knife ShadowKnife; wait 1; drag Fork ShadowFork; wait 1;"
				+ "drag Spoon ShadowSpoon; wait 6", "--scene", "gameSelect");

			InOrder(output, "scene: miniGameSetTheTable", "State: CleanTable", "State: ChooseTableCloth", "sound: S049TABLECLOTH", "sound: S042PLATEONTABLE",
				"sound: S050TABLEUTENSIL", "State: Completed", "scene: main");
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void AForkAwayFromItsShadowStaysLooseAndTheNextItemWaits()
		{
			// The fork is dropped 4 units above the knife's shadow, so only the plate and knife
			// count as placed and the spoon must not appear.
			string output = Play(WipeTheTable + "drag Plate ShadowPlate; wait 1; drag Knife ShadowKnife; wait 1; drag Fork ShadowKnife@0,4; wait 1; look",
				"--scene", "miniGameSetTheTable");

			Assert.Equal(2, output.Split("State: PlacedItem").Length - 1);
			Assert.DoesNotContain("Spoon", Found(output, "on the screen").Single());
		}

		[Fact]
		public void EveryPieceOfWasteInItsBinEndsTheRecyclingInMain()
		{
			string output = Play("tap miniGameRecycle;" + Recycle + "wait 5", "--scene", "gameSelect");

			InOrder(output, "scene: miniGameRecycle", "sound: S052TRASHPOUROUT", "> drag Waste8 TrashBin4", "sound: S073ANSWERCORRECT", "scene: main");
			Assert.Equal(8, output.Split("sound: S073ANSWERCORRECT").Length - 1);
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void WasteDroppedAtTheWrongBinIsNotTakenAndGoesBack()
		{
			string output = Play("wait 4; find Waste1; drag Waste1 TrashBin2; find Waste1", "--scene", "miniGameRecycle");

			string[] waste = Found(output, "Waste1");
			Assert.DoesNotContain("S073ANSWERCORRECT", output);
			// The x part of the first position, up to its first comma, must begin the second, so
			// the waste returned to its start.
			Assert.StartsWith(waste[0].Substring(0, waste[0].IndexOf(',')), waste[1]);
		}
	}
}
