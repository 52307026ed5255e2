/*
 * Checks the eating scene: guests served from a save file written into a fresh data folder, food
 * dropped away from the mouth, where the atlas textures come from on each build, and when the ad
 * popup appears. GuestsWaitingForYogurt writes the save, and the tests pass its folder to PlayIn.
 * ServeAKiwiYogurt is a reusable run from tapping a table, through the yogurt and the drink, back
 * to main, and each use of it adds one meal. Results are read from the returned log and, for the
 * popup, from PlayerPrefs.txt in the data folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;
using static Tests.PlayerRun;

namespace Tests
{
	/// <summary>The eating scene, the texture atlases it loads, and the ad popup after the third meal.</summary>
	public class EatingTests
	{
		/// <summary>A guest's yogurt with kiwi, then its drink dragged to the guest's mouth, the sticker book closed, back in main.</summary>
		private const string ServeAKiwiYogurt = "tap *Table(Clone); wait 5; drag YogurtBottle MixerEntrance; wait 2; drag PlateKiwi MixerEntrance; wait 3;"
			+ "tap MixerButton; wait 12; drag Drinking_Kiwi(Clone) Mouth; wait 7; tap backButton; wait 5;";

		private static string GuestsWaitingForYogurt(int count)
		{
			string folder = NewDataFolder();
			// With count 3 the chairs hold a Sheep followed by two Cats, all waiting for
			// miniGame06Yogurt. Only the first guest is a Sheep, which the sheep sounds expected
			// in the first test rely on.
			string chairs = string.Concat(Enumerable.Range(0, count).Select(i => Guest(i, i == 0 ? "Sheep" : "Cat", "miniGame06Yogurt", i, i + 1, i)));
			File.WriteAllText(Path.Combine(folder, "gameData.xml"), SaveFile("", chairs, 0, ""));
			return folder;
		}

		[Fact]
		public void AServedGuestDrinksItsFruitYogurtCheersAndMainHasItsDirtyPlate()
		{
			string folder = GuestsWaitingForYogurt(1);
			// Main is reached by waiting, tapping PlayButton and waiting again before serving. The
			// final find reads the plate that the served guest left in main.
			string output = PlayIn(folder, "wait 6; tap PlayButton; wait 6;" + ServeAKiwiYogurt + "find Plate0");

			InOrder(output, "scene: miniGame15Eating", "PATH: Main/Eating/FoodAndDrink/Drinking_Kiwi", "> drag Drinking_Kiwi(Clone) Mouth", "sound: S124SHEEPHUNGRY",
				"sound: S122SHEEPEATING (loop)", "sound: S123SHEEPHAPPY", "sound: S040ENDSCENECHEER", "scene: main");
			Assert.EndsWith("showing Plate frame 1", Found(output, "Plate0").Single());
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheFoodFollowsTheGameAndFoodDroppedAwayFromTheMouthIsNotEatenWhileTheShakersShake()
		{
			// The soup is dropped at offset (6, 3) from Table rather than on Mouth. The salt is
			// then carried over the mouth and back before release, so no eating sound may be
			// logged and the soup must stay where it was dropped.
			string output = Play("wait 1; drag Eating_Soup(Clone) Table@6,3; wait 3; press Salt; move Mouth; move Table; release; wait 2; find Eating_Soup(Clone)",
				"--scene", "miniGame15Eating");

			Assert.Contains("PATH: Main/Eating/FoodAndDrink/Eating_Soup", output);
			Assert.Contains("sound: S103BEARHUNGRY", output);
			Assert.DoesNotContain("EATING", output);
			Assert.Equal("at (9.4, -3.2, 0.0)", Found(output, "Eating_Soup(Clone)").Single());
			Assert.Contains("sound: S070SALT", output);
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void TheAtlasesComeFromResourcesAndOnTheAndroidBuildFromTheExpansionFile()
		{
			string plain = Play("wait 1; find Eating_Bear(Clone); find Table", "--scene", "miniGame15Eating");
			string folder = NewDataFolder();
			// The same bytes are written under both entry names below.
			byte[] image = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAYAAACp8Z5+AAAAD0lEQVR4nGP4jwYYSBcAAHg8P8FY7imoAAAAAElFTkSuQmCC");
			Directory.CreateDirectory(Path.Combine(folder, "obb"));
			using (ZipArchive obb = ZipFile.Open(Path.Combine(folder, "obb", "main.1.com.example.restaurant.obb"), ZipArchiveMode.Create))
			{
				foreach (string entry in new[] { "Eating_Bear.bytes", "EatingTable.bytes" })
				{
					using (Stream s = obb.CreateEntry(entry).Open()) s.Write(image, 0, image.Length);
				}
			}
			// These are the plain run's find commands, but with the archive in the data folder and
			// the android build chosen. The 2x2 and 4x4 texture sizes checked below tell which
			// source each run used.
			string android = PlayIn(folder, "wait 1; find Eating_Bear(Clone); find Table", "--scene", "miniGame15Eating", "--build", "android");

			Assert.EndsWith("texture 2x2", Found(plain, "Eating_Bear(Clone)").Single());
			Assert.EndsWith("texture 2x2", Found(plain, "Table").Single());
			Assert.DoesNotContain("obb", plain);
			Assert.Contains("Loading binary atlas from obb: Eating_Bear", android);
			Assert.EndsWith("texture 4x4", Found(android, "Eating_Bear(Clone)").Single());
			Assert.EndsWith("texture 4x4", Found(android, "Table").Single());
		}

		[Fact]
		public void TheAdPopupShowsAfterTheThirdMealOnlyAndItsButtonOpensTheFullVersion()
		{
			string folder = GuestsWaitingForYogurt(3);
			// Meals in order: the soup already on the table (1), a yogurt (2), look, a yogurt (3),
			// look, the popup button and popup tapped, look, a drag on Floor1, a yogurt (4), look.
			// screens[0] to screens[3] are those four looks, so only the one after the third meal
			// may show the popup.
			string output = PlayIn(folder, "wait 1; drag Eating_Soup(Clone) Mouth; wait 7; tap backButton; wait 5; tap PlayButton; wait 6;" + ServeAKiwiYogurt + "look;"
				+ ServeAKiwiYogurt + "look; tap AddPopupButton; tap AddPopup; wait 1; look; drag Floor1 Floor1@0,-3; wait 2;" + ServeAKiwiYogurt + "look",
				"--scene", "miniGame15Eating");

			string[] screens = Found(output, "on the screen");
			Assert.DoesNotContain("AddPopup", screens[0]);
			Assert.Contains("AddPopupButton", screens[1]);
			Assert.DoesNotContain("AddPopup", screens[2]);
			Assert.DoesNotContain("AddPopup", screens[3]);
			InOrder(output, "> tap AddPopupButton", "url: ");
			// The saved prefs must hold wasAddShown and True separated by a tab.
			Assert.Contains("wasAddShown\tTrue", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
		}
	}
}
