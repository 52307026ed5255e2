/*
 * These tests play the soup mini-game of a waiting guest and the corn soup scene through one
 * command script each, using the shared onion, corn and butter steps. They check the order of the
 * state and sound lines in the transcript, and the positions that find reports. The guest test
 * also reads the save: the chair is emptied and one dirty plate is left.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The two soup mini-games: the onion, the corn, the butter, the frying, the pot.</summary>
	public class SoupTests
	{
		/// <summary>The top of the onion, its three cut lines, then seventeen knife strokes chop it.</summary>
		private const string CutTheOnion = "tap OnionUpper; wait 1.5; tap OnionCutLine0; wait 0.2; tap OnionCutLine1; wait 0.2; tap OnionCutLine2; wait 3;"
			+ "repeat 17 tap Knife; wait 3;";

		/// <summary>
		/// A single press on the first corn piece that moves across to the seventh piece and
		/// releases peels the corn in one stroke.
		/// </summary>
		private const string PeelTheCorn = "press cornPiece1; move cornPiece7; release;";

		/// <summary>Two strokes of the butter over the pan, the left half and then the right half.</summary>
		private const string MeltTheButter = "press butterMelt; move butterBg@-3,-3; move butterBg@-3,3; release;"
			+ "press butterMelt; move butterBg@3,3; move butterBg@3,-8; release; wait 1.5;";

		[Fact]
		public void TheSoupOfAGuestPlaysThroughToTheEatingSceneAndLeavesItsPlate()
		{
			string folder = GuestWaitingFor("miniGame05Soup");
			// Before the onion is cut, the script presses on bg_first and moves around the four
			// corners of a rectangle on it.
			string output = PlayIn(folder, ToTheGuestsGame + "press bg_first@-8,-6; move bg_first@-8,4; move bg_first@8,4; move bg_first@8,-6; release;" + CutTheOnion + PeelTheCorn + "tap corn; wait 1.5; find dish;" + MeltTheButter
				+ "drag dish pan; wait 2; press spoon; repeat 8 move pan@-4,0 | move pan@4,0; release; wait 3;"
				+ "drag dish pot; drag dish1 pot; wait 1.5; press pot; hold 5; release; wait 4");

			InOrder(output, "scene: miniGame05Soup", "> repeat 17 tap Knife", "sound: S011SPARKLESTAR", "> press cornPiece1", "sound: S018PEELCORN",
				"> drag dish pan", "sound: S015ADDINFRYINGPAN", "sound: S016FRYFOOD", "> drag dish pot", "sound: S021ADDINSOUP", "> drag dish1 pot",
				"sound: S021ADDINSOUP", "> press pot", "sound: S022STIRSOUP", "mini-game completed: miniGame05Soup", "scene: miniGame15Eating");
			// After the corn, the dish is expected to be reported at this spot before the butter
			// is melted.
			Assert.StartsWith("at (-4.0, -16.0,", Found(output, "dish").Single());
			// The save must show an empty chair and exactly one dirty plate, with id 1.
			Assert.Empty(Save(folder).Root.Element("inChair").Elements());
			Assert.Equal("1", Save(folder).Root.Element("dirtyPlates").Elements().Single().Attribute("id").Value);
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheCornSoupGoesThroughItsFourStepsWithTheirCamerasToTheEatingScene()
		{
			// The corn soup scene uses its own object names for the dish, pan, spoon and pot, but
			// the same onion, corn and butter scripts.
			string output = Play("wait 1;" + CutTheOnion + PeelTheCorn + "wait 3;" + MeltTheButter + "drag OnionDish Pan; wait 2;"
				+ "press WoodenSpoon; repeat 8 move Pan@-4,0 | move Pan@4,0; release; wait 3; drag OnionDish Pot; drag CornDish Pot; wait 1.5;"
				+ "press PotSpoon; hold 5; release; wait 4", "--scene", "miniGameCornSoup");

			InOrder(output, "State: PeelCorn", "sound: S018PEELCORN", "State: FryingOnion", "State: GiveOnions", "> drag OnionDish Pan",
				"sound: S015ADDINFRYINGPAN", "State: FryOnions", "sound: S016FRYFOOD", "State: CookingSoup", "> drag CornDish Pot", "State: Stir",
				"> press PotSpoon", "sound: S022STIRSOUP", "State: Completed", "scene: miniGame15Eating");
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheOnionsCutLinesAreTakenInOrderAndTheButterIsDoneOnlyBelowATenthLeft()
		{
			string output = Play("wait 1; tap OnionUpper; wait 1.5; tap OnionCutLine2; tap OnionCutLine1; wait 3; find Knife;" + CutTheOnion + PeelTheCorn
				+ "wait 3; press butterMelt; move butterBg@-3,-3; move butterBg@-3,3; release; wait 1; find OnionDish;"
				+ "press butterMelt; move butterBg@3,3; move butterBg@3,-8; release; wait 1.5; find OnionDish", "--scene", "miniGameCornSoup");

			// Only one cut sound may come before find Knife, so the out-of-order taps on the cut
			// lines do not each cut.
			Assert.Single(Regex.Matches(output.Substring(0, output.IndexOf("> find Knife")), "sound: S010CUTAPPLE"));
			Assert.Equal("at (11.0, -6.0, -2.0)", Found(output, "Knife")[0]);
			string[] dish = Found(output, "OnionDish");
			// After one butter stroke the dish is still at -16. Only after the second stroke does
			// it move to -7.5.
			Assert.StartsWith("at (196.0, -16.0, -3.5)", dish[0]);
			Assert.StartsWith("at (196.0, -7.5, -3.5)", dish[1]);
		}
	}
}
