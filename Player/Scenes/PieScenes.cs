// Set-ups of the apple pie ("miniGameApplePie") and pizza ("miniGamePizza") mini-games, of the oven
// that both add ("oven") and of the game-select scene ("gameSelect") with a button for every
// mini-game scene.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class PieScenes
	{
		/// <summary>The mini-game scenes, each a button of the game-select scene.</summary>
		public static readonly string[] MiniGames =
		{
			"miniGame05Soup", "miniGame06Yogurt", "miniGame07Washing", "miniGame08ScrambleEgg", "miniGameCornSoup", "miniGameApplePie", "miniGamePizza",
			"miniGameGingerCookies", "miniGame09Toast", "miniGameMilkShake", "miniGameOrangeJuice", "miniGameChopWok", "miniGameSetTheTable", "miniGameRecycle"
		};

		/// <summary>A button for each mini-game scene, in rows of four.</summary>
		public static void GameSelect()
		{
			MainCamera(10f);
			for (int i = 0; i < MiniGames.Length; i++)
			{
				string scene = MiniGames[i];
				GameObject button = Obj(scene, null, -9f + 6f * (i % 4), 6f - 4f * (i / 4), 0);
				Button(button, 5f, 3f);
				Add<TextMesh>(Obj("Text", button, 0, 0, -0.1f), t => t.text = scene);
				Add<GameSelectButtonBehaviour>(button, b => b.sceneName = scene);
			}
		}

		/// <summary>
		/// ApplePieGameBehaviour on the root: the apple ("appleFront", a 16 x 16 skin mask and an
		/// 8-pixel peeler) peeled with the knife the panda's hand brings, the cut apple with its five
		/// lines ("cutPoint1"-"cutPoint5", away behind the picture until the peeling is done), the dish
		/// and the pie of the second background.
		/// </summary>
		public static void ApplePie()
		{
			MainCamera(10f);
			KitchenSounds();
			GameObject root = Obj("ApplePieGame");
			Add<ParticleEmitter>(Obj("effect", root, 0, 0, -5f), e => e.emit = false);

			GameObject first = Obj("bg_first", root, 0, 0, 10f);
			Picture(first, 26.6f, 20f);
			GameObject cut = Obj("cuttingApple", first, 0, 0, -10f);
			Picture(cut, 6f, 6f);
			Picture(Obj("cuttingAppleLine", cut, 0, 0, -0.5f), 6f, 0.2f);
			HiddenSprite(Obj("cuttingLighting", cut, 0, 0, -0.6f), 6f, 0.5f, Anim("Flash", 3, 10));
			for (int i = 1; i <= 5; i++) HiddenSprite(Obj("cutPoint" + i, cut, 0, 3f - i, -0.4f), 6f, 0.1f, Anim("Line", 1));

			GameObject second = Obj("bg_second", root, 0, 0, 10f);
			Picture(second, 26.6f, 20f, false);
			Picture(Obj("dish", second, -6f, -3f, -9f), 4f, 1f);
			GameObject pie = Obj("pie", second, 5f, -1f, -9f);
			pie.layer = 2;
			Picture(pie, 6f, 6f);
			Add<SphereCollider>(pie, c => { c.radius = 3f; c.isTrigger = true; });

			GameObject apple = Obj("appleFront", root, 0, 0, 0);
			WipedPicture(apple, 4f, 4f, "_CoverTex");
			Add<PeelingScript>(apple, p => p.NameOfPeelPoint = "peelPoint");

			PandaHand(Obj("pandaHandContainer", root), 8f, -2f, -2f);
			GameObject knife = Obj("peelKnife", root, 20f, 20f, -2f);
			Button(knife, 0.6f, 2.5f);
			Obj("peelPoint", knife);
			Obj("touchPoint", knife);

			GameObject slice = Prefab("MiniGames/AppleSlice", () =>
			{
				GameObject s = Obj("AppleSlice");
				Button(s, 2f, 0.6f);
				return s;
			});
			Add<ApplePieGameBehaviour>(root, a => a.applePiece = slice);
		}

		/// <summary>
		/// PizzaMiniGameBehaviour on the root with its camera: the panda's hand holds out the tomato
		/// sauce, which drops sauce over the pie's "KetchupSurface"; then the shelf brings the bowls
		/// with the ingredients, each of which belongs where the set-up puts it on the pie.
		/// </summary>
		public static void Pizza()
		{
			GameObject root = Obj("PizzaGame");
			GameObject camera = Obj("Pizza Camera", root, 0, 0, -10f);
			camera.tag = "MainCamera";
			Add<Camera>(camera, c => c.orthographicSize = 10f);
			Add<AudioListener>(camera);
			KitchenSounds();
			Effect(root);

			GameObject pie = Obj("PizzaPie", root, 0, 1f, 0);
			pie.layer = 2;
			Sprite(pie, 8f, 8f, Anim("RoundKetchup", 3, 8)).playAnimOnStart = false;
			Add<SphereCollider>(pie, c => { c.radius = 4f; c.isTrigger = true; });
			GameObject surface = Obj("KetchupSurface", pie);
			surface.layer = 2;
			Add<SphereCollider>(surface, c => { c.radius = 3f; c.isTrigger = true; });
			Add<PizzaPieBehaviour>(pie);

			PandaHandBehaviour hand = PandaHand(root, 9f, -3f, -2f);
			hand.transform.localPosition = new Vector3(9f, -3f, -2f);
			GameObject sauce = Obj("TomatoSauce", hand.gameObject, 0, 1.5f, -0.2f);
			TouchSprite(sauce, 1f, 3f, Anim("Open", 1)).playAnimOnStart = false;
			Obj("TomatoSauceCap", sauce, 0, -1.5f);
			GameObject drop = Prefab("MiniGames/TomatoSauceDrop", () =>
			{
				GameObject d = Obj("TomatoSauceDrop", null, 0, 0, -0.1f);
				Sprite(d, 0.3f, 0.3f, Anim("Drop", 3));
				Add<TomatoSauceDropBehaviour>(d);
				return d;
			});
			Add<TomatoSauceBehaviour>(sauce, t => t.tomatoSauceDropPrefab = drop);

			GameObject shelf = Shelf(root, "Shelf", 0, -7.5f, -16f, -3f);
			string[] ingredients = { "Salami", "Cheese", "Mushroom" };
			for (int i = 0; i < ingredients.Length; i++)
			{
				int id = i;
				GameObject bowl = Obj("Bowl" + ingredients[i], shelf, -5f + 5f * i, 0, -0.5f);
				Picture(bowl, 2f, 1f);
				bowl.layer = 2;
				Add<SphereCollider>(bowl, c => { c.radius = 0.5f; c.isTrigger = true; });
				Add<BowlBehaviour>(bowl, b => b.bowlId = id);
				GameObject ingredient = Obj(ingredients[i], root, -2f + 2f * i, 1f + (i % 2), -0.5f);
				Button(ingredient, 1f, 1f);
				Add<PizzaIngredientBehaviour>(ingredient, p => p.id = id);
			}
			GameObject sparks = ParticlePrefab("MiniGames/Sparks");
			Add<PizzaMiniGameBehaviour>(root, p => p.sparksEffect = sparks);
		}

		/// <summary>
		/// The oven, far to the right with its own camera (off until OvenSceneManager.showOven): the
		/// food it bakes (apple pie or pizza, hidden until shown), its door, heat, button, counter and
		/// smoke. OvenBehaviour is off until then.
		/// </summary>
		public static void Oven()
		{
			GameObject scene = Obj("OvenScene", null, 500f, 0, 0);
			GameObject camera = Obj("Oven Camera", scene, 0, 0, -10f);
			Add<Camera>(camera, c => { c.orthographicSize = 10f; c.enabled = false; });
			Add<AudioListener>(camera, l => l.enabled = false);
			Add<OvenSceneManager>(scene);

			GameObject oven = Obj("Oven", scene);
			Picture(oven, 12f, 10f);
			Sprite(Obj("OvenDoor", oven, 0, 0, -1f), 8f, 6f, Anim("Heat", 2, 4, -1)).playAnimOnStart = false;
			Picture(Obj("OvenInterior", oven, 0, 0, -0.5f), 7f, 5f, false);
			Effect(oven);
			GameObject food = Obj("OvenFood", oven, 0, 0, -0.8f);
			HiddenSprite(Obj("Pizza", food), 5f, 3f, Anim("Bake", 3));
			HiddenSprite(Obj("ApplePie", food), 5f, 3f, Anim("Bake", 3));
			Add<OvenFoodBehaviour>(food);
			Add<TextMesh>(Obj("CounterText", Add<OvenCounterBehaviour>(Obj("OvenCounter", oven, 0, 4f, -1f)).gameObject));
			GameObject button = Obj("OvenButton", oven, 5f, 4f, -1f);
			TouchSprite(button, 1.5f, 1.5f, Anim("Glow", 2, 4, -1)).playAnimOnStart = false;
			Add<OvenButtonBehaviour>(button);
			Add<OvenFoodSmokeBehaviour>(Add<ParticleEmitter>(Obj("OvenSmoke", oven, 0, 2f, -2f), e => e.emit = false).gameObject);
			Add<OvenBehaviour>(oven, o => o.enabled = false);
		}
	}
}
