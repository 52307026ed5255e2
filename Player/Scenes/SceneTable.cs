// The host's scene table: one set-up per scene name, standing in for the unwritten scene files.
using UnityEngine;

namespace Player
{
	public static class SceneTable
	{
		/// <summary>The studio logo, where the game starts.</summary>
		public const string First = "logo";

		/// <summary>
		/// Register fills Host.Scenes with one set-up method per scene name, and the result depends
		/// on the order of the assignments. A name that is assigned twice keeps the method assigned
		/// last. Nothing here guards against a name being added twice.
		/// </summary>
		public static void Register()
		{
			// The start scene is keyed by First and not by a literal, so the constant and its
			// table entry cannot drift apart.
			Host.Scenes[First] = StartScenes.Logo;
			Host.Scenes["Intro"] = StartScenes.Intro;
			Host.Scenes["main"] = MainScene.Build;
			Host.Scenes["loading"] = LoadingScenes.Loading;
			Host.Scenes["empty"] = LoadingScenes.Empty;
			Host.Scenes["backbutton"] = LoadingScenes.BackButton;
			// Each GameType name is mapped to the empty scene before the named set-ups below. A
			// GameType name that is also listed below ends up with the set-up given there. If this
			// loop ran after those lines, it would put Empty back in their place.
			foreach (string game in System.Enum.GetNames(typeof(RestaurantClientBehaviour.GameType)))
			{
				Host.Scenes[game] = LoadingScenes.Empty;
			}
			Host.Scenes["miniGame05Soup"] = SoupScenes.Soup;
			Host.Scenes["miniGameCornSoup"] = SoupScenes.CornSoup;
			Host.Scenes["miniGame06Yogurt"] = GuestGameScenes.Yogurt;
			Host.Scenes["miniGame07Washing"] = GuestGameScenes.Washing;
			Host.Scenes["miniGame08ScrambleEgg"] = GuestGameScenes.ScrambledEgg;
			Host.Scenes["miniGame15Eating"] = EatingScene.Build;
			Host.Scenes["gameSelect"] = PieScenes.GameSelect;
			Host.Scenes["miniGameApplePie"] = PieScenes.ApplePie;
			Host.Scenes["miniGamePizza"] = PieScenes.Pizza;
			Host.Scenes["oven"] = PieScenes.Oven;
			Host.Scenes["miniGameGingerCookies"] = DessertScenes.GingerCookies;
			Host.Scenes["miniGame09Toast"] = DessertScenes.Toast;
			Host.Scenes["miniGameMilkShake"] = DessertScenes.MilkShake;
			Host.Scenes["miniGameOrangeJuice"] = PrepScenes.OrangeJuice;
			Host.Scenes["miniGameChopWok"] = PrepScenes.ChopWok;
			Host.Scenes["miniGameSetTheTable"] = CleanUpScenes.SetTheTable;
			Host.Scenes["miniGameRecycle"] = CleanUpScenes.Recycle;
			Host.Scenes["parents"] = ParentsScenes.Parents;
			Host.Scenes["parentsPage2"] = ParentsScenes.ParentsPage2;
			Host.Scenes["fullVersion"] = ParentsScenes.FullVersion;
			Host.Scenes["Crosspromotion"] = PromotionScenes.CrossPromotion;
		}
	}
}
