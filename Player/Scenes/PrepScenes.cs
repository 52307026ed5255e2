// Set-ups of the orange juice ("miniGameOrangeJuice") and chop-and-wok ("miniGameChopWok")
// mini-games, each with a camera for its cutting board and one for its juicer or wok.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// Builds the orange juice and chop-and-wok scenes. Each scene puts its second stage at x 100,
	/// with a second camera that the game manager receives next to the first.
	/// </summary>
	public static class PrepScenes
	{
		/// <summary>
		/// OrangeJuiceGameManager: the orange on its board (knife and hand under "Board"), then at x
		/// 100 the juicer, whose halves come one by one in the panda's hands.
		/// </summary>
		public static void OrangeJuice()
		{
			GameObject cutting = MainCamera(10f, 0, 0, "CuttingCamera").gameObject;
			// Built like the cutting camera but with 100 as its x, matching the juicer's x below;
			// it is disabled right after, so only the cutting camera renders when the scene opens.
			GameObject squeeze = MainCamera(10f, 100f, 0, "SqueezeCamera").gameObject;
			squeeze.GetComponent<Camera>().enabled = false;
			KitchenSounds();
			// The returned CompletedEffectBehaviour is kept so it can be handed to
			// OrangeJuiceGameManager as completedEffect at the end.
			CompletedEffectBehaviour effect = Effect();

			GameObject board = Obj("Board");
			Obj("KnifePoint", board, 1.5f, 1f, -2f);
			Obj("HandPoint", board, -2f, 0, -2f);
			Add<OrangeKnifeBehaviour>(Knife(board, "OrangeKnife", 11f, -6f));
			Add<OrangeHandBehaviour>(Picture(Obj("OrangeHand", board, -11f, -6f, -2f), 2f, 2f).gameObject);
			// The halves prefab is not placed in the scene; OrangeCuttingBehaviour only receives
			// it as choppedOrange.
			GameObject halves = PicturePrefab("MiniGames/ChoppedOrange", 4f, 3f);
			GameObject orange = Obj("Orange", null, 0, 0, -1f);
			Sprite(orange, 3f, 3f, Anim("Whole", 1));
			Effect(orange);
			Add<OrangeCuttingBehaviour>(orange, o => o.choppedOrange = halves);

			GameObject juicer = Obj("Juicer", null, 100f, 0, 0);
			Picture(juicer, 8f, 6f);
			GameObject upper = Obj("JuicerUpper", juicer, 0, 1f, -0.5f);
			// Layer 2 is Unity's built-in Ignore Raycast layer; the trigger box below matches the
			// 3 x 2 picture.
			upper.layer = 2;
			Picture(upper, 3f, 2f);
			Add<BoxCollider>(upper, b => { b.size = new Vector3(3f, 2f, 1f); b.isTrigger = true; });
			Picture(Obj("JuicerBottom", juicer, 0, -2f, -0.2f), 8f, 2f);
			Sprite(Obj("OrangeJuiceLiquid", juicer, 0, -2f, -0.3f), 2f, 1f, Anim("Juice", 1));
			// Two juice bits and two wave holders, at x -1 (i = 0) and x 1 (i = 1) under the
			// juicer.
			for (int i = 0; i < 2; i++)
			{
				Add<JuiceBitBehaviour>(Picture(Obj("JuiceBit" + (i + 1), juicer, -1f + 2f * i, -2f, -0.4f), 0.2f, 0.2f).gameObject);
				GameObject wave = Obj("JuiceWave", Obj("JuiceWaveHolder" + (i + 1), juicer, -1f + 2f * i, -2f, -0.4f));
				Sprite(wave, 0.5f, 0.2f, Anim("Wave", 2, 8)).playAnimOnStart = false;
				Add<JuiceWaveBehaviour>(wave);
			}
			// Filled by the next loop and handed to OrangeSqueezeBehaviour as side1 and side2.
			HalfOrangeBehaviour[] sides = new HalfOrangeBehaviour[2];
			for (int i = 0; i < 2; i++)
			{
				// The side is 1-based, so the names are PandaHand1/OrangeHalf1 and
				// PandaHand2/OrangeHalf2; both hands start disabled.
				int side = i + 1;
				PandaHandBehaviour hand = PandaHand(juicer, 8f, -3f, -2f, 0, -12f, "PandaHand" + side);
				hand.enabled = false;
				GameObject half = Obj("OrangeHalf" + side, hand.gameObject, 0, 1.5f, -0.2f);
				Button(half, 1.5f, 1.5f);
				// Only the first half starts enabled (side 1 gives true, side 2 gives false).
				sides[i] = Add<HalfOrangeBehaviour>(half, h => { h.sideIndex = side; h.enabled = side == 1; });
			}
			// The squeeze behaviour starts disabled, holding both halves.
			Add<OrangeSqueezeBehaviour>(Obj("OrangeSqueeze", juicer), s => { s.side1 = sides[0]; s.side2 = sides[1]; s.enabled = false; });

			Add<OrangeJuiceGameManager>(Obj("OrangeJuiceGameManager"), m => { m.cuttingCamera = cutting; m.squeezeCamera = squeeze; m.completedEffect = effect; });
		}

		/// <summary>
		/// A vegetable that the knife chops (ChoppingBehaviour), its slices beside it; the onion's
		/// chopping waits under "OnionMain" until its top and cut lines are done.
		/// </summary>
		private static GameObject Vegetable(string name, GameObject slice, bool onion)
		{
			return Prefab("MiniGames/" + name, () =>
			{
				GameObject root = Obj(name, null, 0, 0, -1f);
				// For the onion the sprite and chopping go on an "OnionMain" child, so its cut
				// behaviours sit on the root apart from them; other vegetables use the root
				// itself.
				GameObject food = onion ? Obj("OnionMain", root) : root;
				if (onion)
				{
					OnionCuts<OnionUpperCutBehaviour, OnionCutLineBehaviour, CutLineShiningBehaviour>(root, (l, id) => l.lineId = id);
					Add<OnionCutBehaviour>(root);
				}
				Sprite(food, 4f, 2f, Anim("Chopped", 1)).playAnimOnStart = false;
				Add<SpriteCutter>(food);
				// Chopping and slicing start enabled for the carrot and mushroom but disabled for
				// the onion; every vegetable gets the same chop sound.
				Add<ChoppingBehaviour>(food, c => { c.enabled = !onion; c.chopOnionClip = Sound("S011CHOPCARROT"); });
				Add<ChopSlicesBehaviour>(Obj(onion ? "OnionSlices" : "Slices", food, 2.5f, 0, -0.1f), c => { c.slicePrefab = slice; c.enabled = !onion; });
				// HandPoint at x -3 and KnifePoint at x 2.5 flank the vegetable.
				Obj("HandPoint", root, -3f, 0, -0.5f);
				Obj("KnifePoint", root, 2.5f, 0, -0.5f);
				return root;
			});
		}

		/// <summary>
		/// ChopWokGameManager: the chopping board (ChopMiniGameBehaviour with its knife and hand; the
		/// carrot, the mushroom and the onion, whose top and cut lines come first), then at x 100 the
		/// wok (WokMiniGameBehaviour) with the oil, the plates on the shelf, the shovel and the soy
		/// sauce, each brought by a panda hand.
		/// </summary>
		public static void ChopWok()
		{
			// Both cameras are handed to ChopWokGameManager at the end; the wok camera uses x 100,
			// like the wok.
			GameObject chopCamera = MainCamera(10f, 0, 0, "ChopCamera").gameObject;
			GameObject wokCamera = MainCamera(10f, 100f, 0, "WokCamera").gameObject;
			KitchenSounds();

			// One slice prefab is shared by the carrot, mushroom and onion.
			GameObject slice = PicturePrefab("MiniGames/VegetableSlice", 0.4f, 1.5f);
			GameObject onion = Vegetable("Onion", slice, true);

			GameObject chop = Obj("ChopMiniGame");
			Effect(chop);
			Add<ChopKnifeBehaviour>(Knife(chop, "Knife", 11f, -6f));
			Add<ChopHandBehaviour>(Picture(Obj("Hand", chop, -11f, -6f, -2f), 2f, 2f).gameObject);
			// The carrot and mushroom prefabs are built here; the chop stage starts disabled.
			Add<ChopMiniGameBehaviour>(chop, c => { c.carrot = Vegetable("Carrot", slice, false); c.mushroom = Vegetable("Mushroom", slice, false); c.onion = onion; c.enabled = false; });

			GameObject wok = Obj("Wok", null, 100f, 1f, 0);
			Picture(wok, 10f, 8f);
			Speaker(wok);
			Obj("WokFood", wok, 0, 0, -0.5f);
			Obj("BottlePoint", wok, 1f, 3f, -1f);
			GameObject surface = Obj("WokSurface", wok);
			surface.layer = 2;
			// The wok's trigger capsule has radius 4 and height 8 on the Ignore Raycast layer.
			Add<CapsuleCollider>(surface, c => { c.radius = 4f; c.height = 8f; c.isTrigger = true; });
			Add<WokBehaviour>(wok, w => w.addInFryingPanSecond = Sound("S015ADDINFRYINGPAN"));
			GameObject oil = Obj("FryingOil", wok, 0, 0, -0.1f);
			// Three clips (Spread, Frying, SoySauce), none playing on start.
			Sprite(oil, 6f, 5f, Anim("Spread", 3, 8), Anim("Frying", 1), Anim("SoySauce", 3, 8)).playAnimOnStart = false;
			Add<FryingOilBehaviour>(oil);
			WokSmokes(wok, -1f);

			GameObject wokGame = Obj("WokMiniGame", null, 100f, 0, -5f);
			Effect(wokGame);
			GameObject shelf = Shelf(wokGame, "Shelf", 0, -7.5f, -16f, 2f);
			// Plate 1 (id 0) sits at x -4 with carrots and plate 2 (id 1) at x 4 with mushrooms.
			for (int p = 0; p < 2; p++)
			{
				// A per-iteration copy, since the lambdas capturing it may run after p has moved
				// on.
				int id = p;
				GameObject plate = Obj("WokPlate" + (p + 1), shelf, p == 0 ? -4f : 4f, 0, -0.5f);
				Button(plate, 3f, 1.5f);
				Speaker(plate);
				Add<SphereCollider>(Obj("PlateSurface", plate, 0, 0.3f, -0.1f), c => { c.radius = 0.6f; c.isTrigger = true; }).gameObject.layer = 2;
				Add<PlateBehaviour>(plate, b => b.plateId = id);
				Add<PlateWokBehaviour>(plate, b => b.AddInFryingPanFirst = Sound("S015ADDINFRYINGPAN"));
				// Three fried pieces per plate, all at the wok game's origin, each tagged with its
				// plate's id as foodId.
				for (int f = 0; f < 3; f++)
				{
					GameObject food = Obj((p == 0 ? "ChoppedCarrot" : "ChoppedMushroom") + (f + 1), wokGame, 0, 0, -0.5f);
					Sprite(food, 0.6f, 0.6f, Anim("SoySauce", 1)).playAnimOnStart = false;
					food.layer = 2;
					Box(food, 0.6f, 0.6f);
					OilBubble(food, Anim("Bubble", 3, 8, -1));
					Add<FriedFoodBehaviour>(food, b => b.foodId = id);
				}
			}

			PandaHandBehaviour oilHand = PandaHand(wokGame, 9f, -4f, 0, 0, -12f, "PandaHandOil");
			GameObject drop;
			// OilBottle hands back the drop prefab through the out parameter, which the bottle
			// behaviour then stores.
			Add<OilBottleBehaviour>(OilBottle(oilHand, out drop), b => b.oilDropPrefab = drop);

			PandaHandBehaviour shovelHand = PandaHand(wokGame, 9f, -4f, 0, 0, -12f, "PandaHandShovel");
			GameObject shovel = Obj("FryingShovel", shovelHand.gameObject, 0, 2f, -0.2f);
			Button(shovel, 1f, 3f);
			Add<FryingShovelBehaviour>(shovel);

			PandaHandBehaviour sauceHand = PandaHand(wokGame, 9f, -4f, 0, 0, -12f, "PandaHandSoySauce");
			GameObject sauce = Obj("SoySauce", sauceHand.gameObject, 0, 2f, -0.2f);
			TouchSprite(sauce, 1f, 3f, Anim("Pour", 4, 8)).playAnimOnStart = false;
			Obj("SoySauceCap", sauce, 0, 1.5f);
			GameObject soyDrop = PicturePrefab("MiniGames/SoySauceDrop", 0.3f, 0.3f);
			Add<SoySauceBehaviour>(sauce, s => s.soySauceDropPrefab = soyDrop);

			// All three hands start disabled; WokMiniGameBehaviour, also disabled, receives their
			// objects.
			foreach (PandaHandBehaviour h in new[] { oilHand, shovelHand, sauceHand }) h.enabled = false;
			Add<WokMiniGameBehaviour>(wokGame, w =>
			{
				w.pandaHandOil = oilHand.gameObject;
				w.pandaHandFryingShovel = shovelHand.gameObject;
				w.pandaHandSoySauce = sauceHand.gameObject;
				w.enabled = false;
			});
			Add<ChopWokGameManager>(Obj("ChopWokGameManager"), m => { m.chopCamera = chopCamera; m.wokCamera = wokCamera; });
		}
	}
}
