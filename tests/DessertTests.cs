/*
 * Plays the ginger-cookie, toast and milkshake mini-games through command scripts handed to Play,
 * either starting from the game-select scene or opening the mini-game's scene directly, and checks
 * the log that Play returns. Full runs give InOrder the scene changes, sounds and echoed commands
 * ("> ...") in the order they must appear and require that no "error:" is logged. The shorter runs
 * look up objects with find commands and read the reports through Found and At. Place and Sweep
 * only build command text, which the tests join with waits so each step can finish before the next
 * command.
 */
using System.Linq;
using System.Text;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The ginger cookies, the toast and the milkshake, each reached from the game-select scene.</summary>
	public class DessertTests
	{
		/// <summary>A detail follows the finger at a limited speed, so the finger waits over the spot before letting go.</summary>
		private static string Place(string detail, string spot)
		{
			// For example, Place("Detail1", "Spot1") gives "press Detail1; move Spot1; hold 0.5;
			// release;", and the trailing semicolon lets several calls be joined directly.
			return "press " + detail + "; move " + spot + "; hold 0.5; release;";
		}

		/// <summary>Back and forth over the target in rows, from dy down by "step", with the finger "lift" above what drops.</summary>
		private static string Sweep(string target, int rows, float halfWidth, float top, float step)
		{
			StringBuilder commands = new StringBuilder();
			for (int i = 0; i < rows; i++)
			{
				// Rows step down from top. With the toast test's values (9 rows, top 4.7, step
				// 0.8) they run from 4.7 down to -1.7, and the "0.0" format rounds away float
				// residue in values such as 4.7f - 0.8f.
				string y = (top - step * i).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
				// The invariant culture keeps a point as the decimal sign, so it cannot be
				// confused with the comma between x and y. halfWidth is not rounded, which means
				// 3.2f prints as "3.2" and 3f as "3".
				string left = target + "@-" + halfWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + y;
				string right = target + "@" + halfWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + y;
				// Even rows run left to right and odd rows right to left, so the finger never
				// jumps back across the target between rows.
				commands.Append(i % 2 == 0 ? "move " + left + "; move " + right + ";" : "move " + right + "; move " + left + ";");
			}
			return commands.ToString();
		}

		[Fact]
		public void ThreeGingerCookiesAreDecoratedAndBoxedBeforeTheEatingScene()
		{
			// One round decorates one cookie by taking both details to their spots and then
			// waiting three seconds. Three rounds give the three cookies counted below.
			string round = Place("Detail1", "Spot1") + Place("Detail2", "Spot2") + "wait 3;";
			string output = Play("tap miniGameGingerCookies; wait 2;" + round + round + round + "wait 4", "--scene", "gameSelect");

			InOrder(output, "scene: miniGameGingerCookies", "sound: S047COOKIESLIDEOUT", "sound: S011SPARKLESTAR", "sound: S046GINGERCOOKIEINBOX",
				"sound: S046GINGERCOOKIEINBOX", "sound: S046GINGERCOOKIEINBOX", "scene: miniGame15Eating");
			// Splitting on the text and subtracting one counts how often it occurs, so exactly
			// three slide-out sounds are required.
			Assert.Equal(3, output.Split("sound: S047COOKIESLIDEOUT").Length - 1);
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void ADetailDroppedOnTheSpotOfAnotherDetailStaysLoose()
		{
			// Detail1 is taken to Spot2 instead of Spot1. The checks below expect Detail1 still
			// reported at a position, Spot2 reported hidden and no sparkle sound.
			string output = Play("wait 2;" + Place("Detail1", "Spot2") + "wait 1; find Detail1; find Spot2", "--scene", "miniGameGingerCookies");

			Assert.StartsWith("at (", Found(output, "Detail1").Single());
			Assert.Contains("hidden", Found(output, "Spot2").Single());
			Assert.DoesNotContain("S011SPARKLESTAR", output);
		}

		[Fact]
		public void TheBreadIsToastedAndTheChocolateSauceSpreadOverTheToast()
		{
			// The bread is let go 9 units above ToasterBottom, and the lever is dragged to 5.5
			// below its own position. The ten-second wait comes before the sauce bottle is pressed
			// and swept over the toast.
			string output = Play("tap miniGame09Toast; wait 1; press Bread; move ToasterBottom@0,9; release; wait 1; drag Lever Lever@0,-5.5; wait 10;"
				+ "press ChocolateSauce;" + Sweep("Toast", 9, 3.2f, 4.7f, 0.8f) + "release; wait 5", "--scene", "gameSelect");

			InOrder(output, "scene: miniGame09Toast", "sound: S036BREADINTOASTER", "> drag Lever", "sound: S039BUTTONON", "sound: S041FINISHJUMP",
				"sound: S042PLATEONTABLE", "> press ChocolateSauce", "sound: S002SPREADINGSAUCE", "sound: S011SPARKLESTAR", "scene: miniGame15Eating");
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void BreadLetGoBesideTheToasterIsNotToastedAndTheLeverSpringsBack()
		{
			// These are the toasting test's first steps, except that the bread is let go 5 units
			// left of the spot used there. The lever drag that follows must therefore neither
			// start the toaster nor stay down.
			string output = Play("wait 1; press Bread; move ToasterBottom@-5,9; release; wait 1; find Bread; drag Lever Lever@0,-5.5; wait 1; find Lever", "--scene", "miniGame09Toast");

			Assert.DoesNotContain("S036BREADINTOASTER", output);
			Assert.StartsWith("at (-5.0, 5.0", Found(output, "Bread").Single());
			Assert.StartsWith("at (3.0, 0.0", Found(output, "Lever").Single());
			Assert.DoesNotContain("S039BUTTONON", output);
		}

		[Fact]
		public void TheMilkshakeIsPouredMixedCreamedAndGetsItsSixCherries()
		{
			// Builds "drag Cherry1 ChocolateCenter;" through "drag Cherry6 ChocolateCenter;", one
			// drag for each cherry.
			string cherries = string.Concat(Enumerable.Range(1, 6).Select(i => "drag Cherry" + i + " ChocolateCenter;"));
			string output = Play("tap miniGameMilkShake; wait 1; drag MilkBottle EntranceCheck; wait 2; drag Plate1 EntranceCheck; drag Plate2 EntranceCheck; wait 3;"
				+ "tap MixButton; wait 6; press CreamBottle;" + Sweep("ChocolateCenter", 8, 3f, 3f, 0.7f) + "release; wait 2;" + cherries + "wait 5", "--scene", "gameSelect");

			InOrder(output, "scene: miniGameMilkShake", "sound: S023POURLIQUID", "sound: S003WOODSLIDEIN", "> drag Plate2", "sound: S025CLOSEMIXERLID",
				"> tap MixButton", "sound: S026STARTMIXING", "sound: S011SPARKLESTAR", "> press CreamBottle", "> drag Cherry6", "scene: miniGame15Eating");
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheCreamBottleHidesOnceTheCreamIsDoneThoughStillHeldAndACherryDroppedAwayFromTheMilkshakeGoesBackToItsPlate()
		{
			// This takes the same path to the cream as the milkshake test, but the finger stays
			// down for two seconds after the sweep. CreamBottle is looked up before the release,
			// and one cherry is then dropped at offset (9, 5) from the milkshake.
			string output = Play("tap miniGameMilkShake; wait 1; drag MilkBottle EntranceCheck; wait 2; drag Plate1 EntranceCheck; drag Plate2 EntranceCheck; wait 3;"
				+ "tap MixButton; wait 6; press CreamBottle;" + Sweep("ChocolateCenter", 8, 3f, 3f, 0.7f) + "hold 2; find CreamBottle; release; wait 2;"
				+ "drag Cherry1 ChocolateCenter@9,5; find Cherry1", "--scene", "gameSelect");

			Assert.StartsWith("at (115.0, 10.0,", Found(output, "CreamBottle").Single());

			// At turns the find report into coordinates, and index 1 is the y value; the misplaced
			// cherry must end between -9 and -6.
			float y = At(Found(output, "Cherry1").Single())[1];
			Assert.InRange(y, -9f, -6f);
			// No switch to a loading scene may follow the misplaced cherry.
			Assert.DoesNotContain("scene: loading", output);
		}
	}
}
