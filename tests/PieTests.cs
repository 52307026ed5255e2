/*
 * Plays the apple pie and pizza mini-games, mostly entered from the game-select scene, and checks
 * the sounds, scene loads and positions they print. The helper members build command strings for
 * peeling, cutting and placing slices for the pie, and for sauce and toppings for the pizza. The
 * tests join these strings in the order each game needs, ending with a tap on the oven button.
 */
using System.Linq;
using System.Text;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The game-select scene, the apple pie and the pizza, and the oven they both end in.</summary>
	public class PieTests
	{
		/// <summary>The knife from the panda's hand stays under the finger, which goes over each quarter of the apple; "quarters" says how many.</summary>
		private static string PeelTheApple(int quarters)
		{
			// One offset per quarter of the apple, ±1.2 from its centre; Take keeps the first
			// quarters of them, so 3 leaves the last one unpeeled.
			string[] moves = { "1.2,1.2", "-1.2,1.2", "-1.2,-1.2", "1.2,-1.2" };
			return "press peelKnife;" + string.Concat(moves.Take(quarters).Select(m => "move appleFront@" + m + ";")) + "hold 0.2; release; wait 3.5;";
		}

		/// <summary>
		/// A horizontal stroke across the cut line, from x -3 to 3.
		/// </summary>
		private const string CutStroke = "drag cuttingAppleLine@-3,0 cuttingAppleLine@3,0; wait 0.5;";

		/// <summary>
		/// Drags the ten slices, named "0" to "9", onto the pie.
		/// </summary>
		private static readonly string SlicesOntoThePie = string.Concat(Enumerable.Range(0, 10).Select(i => "drag " + i + " pie;"));

		/// <summary>Sauce over the pie in rows (the cap is 1.5 below the finger), then each ingredient onto the pie.</summary>
		private static string MakeThePizza()
		{
			StringBuilder commands = new StringBuilder("press TomatoSauce;");
			for (int i = 0; i < 20; i++)
			{
				// Rows drop by 0.3, from 4.35 at i = 0 to -1.35 at i = 19; with the cap 1.5 below
				// the finger, sauce covers about 2.85 to -2.85. InvariantCulture keeps a point as
				// the decimal sign.
				string y = (4.35f - 0.3f * i).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
				commands.Append(i % 2 == 0 ? "move PizzaPie@-2.85," + y + "; move PizzaPie@2.85," + y + ";" : "move PizzaPie@2.85," + y + "; move PizzaPie@-2.85," + y + ";");
			}
			return commands + "release; wait 2; drag Salami PizzaPie@-2,0; drag Cheese PizzaPie; drag Mushroom PizzaPie@2,1; wait 4;";
		}

		[Fact]
		public void TheGameSelectSceneHasAButtonForEveryMiniGameAndTheApplePieGoesThroughTheOvenToTheEatingScene()
		{
			// Five cut strokes are played, but only four cut sounds are expected later, so the
			// extra stroke must not cut again.
			string output = Play("look; tap miniGameApplePie; wait 1;" + PeelTheApple(4) + CutStroke + CutStroke + CutStroke + CutStroke + CutStroke + "wait 4;"
				+ SlicesOntoThePie + "wait 4; find ApplePie; find Pizza; tap OvenButton; wait 14", "--scene", "gameSelect");

			foreach (string game in new[] { "miniGame05Soup", "miniGame06Yogurt", "miniGame07Washing", "miniGame08ScrambleEgg", "miniGameCornSoup", "miniGameApplePie",
				"miniGamePizza", "miniGameGingerCookies", "miniGame09Toast", "miniGameMilkShake", "miniGameOrangeJuice", "miniGameChopWok", "miniGameSetTheTable", "miniGameRecycle" })
			{
				Assert.Contains(game, Found(output, "on the screen")[0]);
			}
			InOrder(output, "scene: miniGameApplePie", "scene: oven (additive)", "sound: S009PEELAPPLE", "sound: S011SPARKLESTAR", "sound: S010CUTAPPLE",
				"> drag 9 pie", "sound: S005PLACEINGREDIENTS", "> tap OvenButton", "sound: S006TURNONOVEN", "sound: S007OVENBAKINGON", "sound: S008OVENDING",
				"scene: miniGame15Eating");
			Assert.Equal(4, output.Split("sound: S010CUTAPPLE").Length - 1);
			// Exactly one sparkle must come before the first cut stroke, the one for finishing the
			// peel.
			Assert.Equal(1, output.Substring(0, output.IndexOf("> drag cuttingAppleLine")).Split("sound: S011SPARKLESTAR").Length - 1);
			Assert.DoesNotContain("hidden", Found(output, "ApplePie").Single());
			Assert.Contains("hidden", Found(output, "Pizza").Single());
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void ThePizzaGetsItsSauceAndIngredientsAndBakesInTheOvenThenIsEaten()
		{
			string output = Play("tap miniGamePizza; wait 1;" + MakeThePizza() + "find Pizza; tap OvenButton; wait 14", "--scene", "gameSelect");

			InOrder(output, "scene: miniGamePizza", "scene: oven (additive)", "sound: S002SPREADINGSAUCE", "sound: S003WOODSLIDEIN", "> drag Salami",
				"sound: S011SPARKLESTAR", "> drag Mushroom", "> tap OvenButton", "sound: S008OVENDING", "scene: miniGame15Eating");
			Assert.DoesNotContain("hidden", Found(output, "Pizza").Single());
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void PeelingIsNotDoneWithAQuarterLeftAndCutsFarFromTheLineDoNotCount()
		{
			string peeled = Play("wait 1;" + PeelTheApple(3) + "look", "--scene", "miniGameApplePie");
			// The first stroke at y -9 is far from the line and must leave it at y 2.0; the real
			// stroke then moves it to y 1.0, with one cut sound in total.
			string cut = Play("wait 1;" + PeelTheApple(4) + "drag cuttingAppleLine@-3,-9 cuttingAppleLine@3,-9; wait 1; find cuttingAppleLine;" + CutStroke
				+ "find cuttingAppleLine", "--scene", "miniGameApplePie");

			Assert.DoesNotContain("S011SPARKLESTAR", peeled);
			Assert.Contains("peelKnife", Found(peeled, "on the screen").Single());
			string[] line = Found(cut, "cuttingAppleLine");
			Assert.StartsWith("at (0.0, 2.0,", line[0]);
			Assert.StartsWith("at (0.0, 1.0,", line[1]);
			Assert.Equal(1, cut.Split("sound: S010CUTAPPLE").Length - 1);
		}

		[Fact]
		public void AnIngredientDroppedOffThePieGoesBackToItsBowl()
		{
			// Replace sends the salami 8 units below the pie instead of onto it, then finds it and
			// its bowl again, so Salami is found twice and Mushroom once.
			string output = Play("tap miniGamePizza; wait 1; find Salami; find BowlSalami; find Mushroom; find BowlMushroom;"
				+ MakeThePizza().Replace("drag Salami PizzaPie@-2,0;", "drag Salami PizzaPie@0,-8; find Salami; find BowlSalami;"), "--scene", "gameSelect");

			Assert.Contains("sound: S005PLACEINGREDIENTS", output);
			// Each ingredient lies within its bowl's radius of 0.5, at the start and when it goes back.
			float[][] salami = Found(output, "Salami").Select(At).ToArray(), salamiBowl = Found(output, "BowlSalami").Select(At).ToArray();
			Assert.InRange(Distance(salami[0], salamiBowl[0]), 0f, 0.55f);
			Assert.InRange(Distance(salami[1], salamiBowl[1]), 0f, 0.55f);
			Assert.InRange(Distance(At(Found(output, "Mushroom").Single()), At(Found(output, "BowlMushroom").Single())), 0f, 0.55f);
			Assert.DoesNotContain("sound: S008OVENDING", output);
		}
	}
}
