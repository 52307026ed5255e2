// Set-ups of three mini-games that a guest asks for: "miniGame06Yogurt" (the mixer),
// "miniGame07Washing" (the plates in the sink) and "miniGame08ScrambleEgg" (whisk, then the pan).
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class GuestGameScenes
	{
		/// <summary>
		/// YogurtMiniGameBehaviour on the root: the panda's hand brings the yogurt bottle, the shelf
		/// brings a plate of each fruit (the fruits lie on the plate of their id), the mixer takes
		/// them through its entrance, closes its lid and mixes when its button is tapped.
		/// </summary>
		public static void Yogurt()
		{
			// The camera is orthographic with a half height of 10 and sits at (0, 0, -10).
			// KitchenSounds adds a SoundBehavior that loads one clip for each SoundEnum name, plus
			// the mini-game music.
			MainCamera(10f);
			KitchenSounds();
			GameObject root = Obj("YogurtGame");
			Effect(root);

			// Arguments are x 0, inY -7.5, outY -16 and z -3. The shelf starts at y -16, and
			// "ShelfAppears" raises it to -7.5 over one second.
			GameObject shelf = Shelf(root, "Shelf", 0, -7.5f, -16f, -3f);
			// The enum's order is the id of each plate and fruit. Entries 0, 1 and 2 are also
			// handed out by index at the MixerYogurt and MixerSplats set-ups as blueberry, kiwi
			// and strawberry, so fewer than three names would throw there.
			string[] fruits = System.Enum.GetNames(typeof(YogurtFruitBehaviour.YogurtFruitType));
			for (int i = 0; i < fruits.Length; i++)
			{
				// Add runs its init at once, so each plate and fruit of this pass gets this pass's
				// value.
				int id = i;
				// Plates sit at x -5, 0 and 5 for i = 0, 1 and 2, and move with the shelf.
				GameObject plate = Obj("Plate" + fruits[i], shelf, -5f + 5f * i, 0, -0.5f);
				Button(plate, 3f, 1.5f);
				// Layer 2 is Unity's Ignore Raycast layer, so tap rays pass through this trigger
				// while overlaps with it still register.
				Add<SphereCollider>(Obj("PlateSurface", plate, 0, 0.3f, -0.1f), c => { c.radius = 0.6f; c.isTrigger = true; }).gameObject.layer = 2;
				Add<PlateBehaviour>(plate, p => p.plateId = id);
				Add<PlateYogurtBehaviour>(plate);
				for (int j = 0; j < 3; j++)
				{
					// The fruits are children of the root, not of the plate, so the shelf's clips
					// do not carry them.
					GameObject fruit = Obj(fruits[i] + (j + 1), root);
					Picture(fruit, 0.6f, 0.6f);
					Add<SphereCollider>(fruit, c => c.radius = 0.3f);
					Add<Rigidbody>(fruit, r => r.constraints = RigidbodyConstraints.FreezeRotation);
					Add<Animation>(fruit, a => a.playAutomatically = false);
					Clip(fruit, "Shake", 0.3f);
					Add<YogurtFruitBehaviour>(fruit, f => { f.fruitId = id; f.fruitType = (YogurtFruitBehaviour.YogurtFruitType)id; });
				}
			}

			// The hand waits at (8, -15), 12 below its stop, and "PandaHandAppears" brings it to
			// (8, -3) in 0.5 s. It is disabled until a script enables it.
			PandaHandBehaviour hand = PandaHand(root, 8f, -3f, -3f);
			hand.enabled = false;
			// As a child of the hand, the bottle rides the hand's clips.
			GameObject bottle = Obj("YogurtBottle", hand.gameObject, 0, 1.5f, -0.2f);
			Button(bottle, 1.2f, 2.5f);
			Add<YogurtBottleBehaviour>(bottle);

			GameObject mixer = Obj("Mixer", root, -3f, 0, 0);
			Picture(mixer, 5f, 9f);
			GameObject entrance = Obj("MixerEntrance", mixer, 0, 4f, -1f);
			entrance.layer = 2;
			// This trigger at the mixer's top (y 4, radius 1.5) is on layer 2 like the plate
			// surfaces.
			Add<SphereCollider>(entrance, c => { c.radius = 1.5f; c.isTrigger = true; });
			Obj("MixerYogurtBottlePoint", mixer, 1.5f, 6f, -1f);
			Add<MixerFruitsBehaviour>(Obj("MixerFruits", mixer, 0, 2f, -0.5f));
			GameObject bottom = Obj("MixerBottom", mixer, 0, -4f, -0.5f);
			bottom.layer = 2;
			// Unlike the entrance, this 5 x 1 box is solid, so the fruit rigidbodies, which have
			// gravity on, come to rest on it.
			Box(bottom, 5f, 1f);
			GameObject lid = Obj("MixerLock", mixer, 0, 4.6f, -0.6f);
			PictureWithClip(lid, 4f, 0.6f, "CloseLid", 0.5f);
			Add<MixerLockBehaviour>(lid);

			GameObject yogurt = Obj("MixerYogurt", mixer, 0, -1f, -0.2f);
			GameObject plain = Obj("Yogurt", yogurt);
			// Sprite turns playAnimOnStart on whenever animations are given, so it is turned off
			// afterwards.
			Sprite(plain, 4f, 4f, Anim("FillIn", 4, 8), Anim("Mixing", 2, 8, -1)).playAnimOnStart = false;
			GameObject[] mixed = new GameObject[fruits.Length];
			for (int i = 0; i < fruits.Length; i++)
			{
				// Each fruit yogurt sits 0.05 in front of the plain one and stays hidden until a
				// script shows it.
				mixed[i] = Obj("Yogurt" + fruits[i], yogurt, 0, 0, -0.05f);
				HiddenSprite(mixed[i], 4f, 4f, Anim("Stage0", 2, 8, -1), Anim("Stage1", 2, 8, -1), Anim("Stage2", 2, 8, -1));
			}
			Add<MixerYogurtBehaviour>(yogurt, m => { m.yogurt = plain; m.yogurtBlueberry = mixed[0]; m.yogurtKiwi = mixed[1]; m.yogurtStrawberry = mixed[2]; });

			GameObject splats = Obj("MixerSplats", mixer, 0, 0, -0.7f);
			GameObject[] splatPrefabs = new GameObject[fruits.Length];
			for (int i = 0; i < fruits.Length; i++)
			{
				string fruit = fruits[i];
				// The loop-local "fruit" is what the lambda captures. Capturing "i" would give
				// every prefab the value the loop ends with if the build ran later.
				splatPrefabs[i] = Prefab("MiniGames/Splat" + fruit, () =>
				{
					GameObject splat = Obj("Splat" + fruit);
					Sprite(Obj("SplatSprite", splat), 0.5f, 0.5f, Anim("Splat", 1));
					Add<SplatBehaviour>(splat);
					return splat;
				});
			}
			// Two spawn points, 1.5 to each side of the mixer's centre and 3 up.
			GameObject[] points = { Obj("SplatPoint1", splats, -1.5f, 3f), Obj("SplatPoint2", splats, 1.5f, 3f) };
			Add<MixerSplatsBehaviour>(splats, m => { m.splatBlueberryPrefab = splatPrefabs[0]; m.splatKiwiPrefab = splatPrefabs[1]; m.apltStrawberryPrefab = splatPrefabs[2]; m.splatPointArray = points; });

			GameObject stream = Obj("YogurtStream", mixer, 1f, 4.5f, -0.8f);
			Add<Animation>(stream, a => a.playAutomatically = false);
			// The clip's event calls hideSplash on the stream's scripts at its end, at 1 s.
			Clip(stream, "Pour", 1f, "1:hideSplash");
			Sprite(Obj("StreamSprite", stream), 0.5f, 3f, Anim("Flow", 3, 10, -1)).playAnimOnStart = false;
			Add<YogurtStreamBehaviour>(stream);

			GameObject button = Obj("MixerButton", root, 4f, -2f, -1f);
			// TouchSprite's box is the collider found here. It starts disabled, so the button
			// ignores taps until a script enables it.
			TouchSprite(button, 1.5f, 1.5f, Anim("Glow", 2, 4, -1), Anim("Normal", 1)).GetComponent<Collider>().enabled = false;
			Add<MixerButtonBehaviour>(button);
			Add<MixerBehaviour>(mixer);
			Add<YogurtMiniGameBehaviour>(root);
		}

		/// <summary>
		/// WashingGameManager: three plates, each brought by its own panda hand from the right over
		/// the "Foam" (its shake lowers the plate into it), rubbed with bubbles, rinsed under the faucet's "BubbleStream" and handed to
		/// the taking hand on the left.
		/// </summary>
		public static void Washing()
		{
			MainCamera(10f);
			KitchenSounds();
			Effect();
			// The foam box spans y -8 to -4 and sits behind the plates at z 1.
			GameObject foam = Obj("Foam", null, 0, -6f, 1f);
			Picture(foam, 14f, 4f);
			Box(foam, 14f, 4f);
			foam.layer = 2;

			GameObject faucet = Obj("Faucet", null, 6f, 6f, 0);
			Speaker(faucet);
			// The bubble stream emits nothing until a script turns emission on.
			Add<ParticleEmitter>(Obj("BubbleStream", faucet, 0, -2f, -0.5f), e => e.emit = false);
			HiddenSprite(Obj("FaucetWater", faucet, 0, -4f, -0.4f), 0.8f, 4f, Anim("Flow", 3, 10, -1), Anim("Splash", 3, 10, -1), Anim("Off", 3, 10));
			Sprite(Obj("Tap", faucet), 1.5f, 1f, Anim("Open", 1)).playAnimOnStart = false;
			Add<WashingFaucetBehaviour>(faucet, f => { f.waterTapOnClip = Sound("S030WATERTAPON"); f.waterRunningClip = Sound("S059WATERRUNNING"); });

			GameObject taking = Obj("TakingHand", null, -20f, 1f, -2f);
			Picture(taking, 3f, 3f);
			Box(taking, 3f, 3f);
			taking.layer = 2;
			Add<Animation>(taking, a => a.playAutomatically = false);
			// The taking hand waits at x -20 and slides to x -11 over 0.5 s. Only x is animated,
			// so it keeps y 1.
			Move(Clip(taking, "TakingHandAppear", 0.5f), "", 'x', -20f, -11f);
			Move(Clip(taking, "TakingHandDisappear", 0.5f), "", 'x', -11f, -20f);
			Add<TakingHandBehaviour>(taking);

			// One bubble prefab is built and shared by all three plates.
			GameObject bubbles = Prefab("MiniGames/PlateBubble", () =>
			{
				GameObject b = Obj("PlateBubble", null, 0, 0, -0.5f);
				Sprite(b, 0.8f, 0.8f, Anim("Appear", 3, 10), Anim("Disappear", 3, 10));
				Add<PlateBubbleBehaviour>(b);
				return b;
			});
			for (int i = 1; i <= 3; i++)
			{
				// The hand waits at (19, 1) and slides in to (5, 1). Its shake lowers it from y 1
				// to -2, so the plate, 1 below it, goes from y 0 to -3, and its radius 2.5 then
				// reaches y -5.5, inside the foam.
				PandaHandBehaviour hand = PandaHand(null, 5f, 1f, -1f, 14f, 0, "PandaHand" + i, 3f);
				hand.enabled = false;
				GameObject plate = Obj("Plate" + i, hand.gameObject, 0, -1f, -0.1f);
				Sprite(plate, 5f, 5f, Anim("Foamy", 1)).playAnimOnStart = false;
				Add<SphereCollider>(plate, c => c.radius = 2.5f);
				Add<UnityInputDetectorBehaviour>(plate);
				// "PlateTop" is 2.5 up, at the top of the plate's sphere collider.
				Obj("PlateTop", plate, 0, 2.5f);
				Add<WashingPlateBehaviour>(plate, w => w.bubblesPrefab = bubbles);
			}
			Add<WashingGameManager>(Obj("WashingGameManager"));
		}

		/// <summary>
		/// ScrambleEggManager with two cameras: the whisk and the bowl of eggs at x 0, then the pan at
		/// x 100, where three panda hands bring the oil, the bowl of beaten eggs and the wooden spoon.
		/// </summary>
		public static void ScrambledEgg()
		{
			// Both cameras are tagged MainCamera. The cooking view at x 100 starts disabled, and
			// ScrambleEggManager gets both.
			GameObject whiskCamera = MainCamera(10f, 0, 0, "WhiskCamera").gameObject;
			GameObject cookingCamera = MainCamera(10f, 100f, 0, "CookingCamera").gameObject;
			cookingCamera.GetComponent<Camera>().enabled = false;
			KitchenSounds();

			GameObject bowl = Obj("Bowl", null, 0, -1f, 0);
			Picture(bowl, 7f, 5f);
			Add<PreBowlBehaviour>(bowl);
			GameObject bowlSurface = Obj("BowlSurface", bowl);
			bowlSurface.layer = 2;
			Add<CapsuleCollider>(bowlSurface, c => { c.radius = 3f; c.height = 5f; c.isTrigger = true; });
			GameObject eggs = Obj("Eggs", bowl, 0, 0, -0.2f);
			// With a framerate of 0, "Beaten" only shows the frame a script picks, and the whisk's
			// "Whisk" works the same way.
			Sprite(eggs, 4f, 3f, Anim("Beaten", 4));
			Effect(eggs);
			// EggsBehaviour starts disabled.
			Add<EggsBehaviour>(eggs, e => e.enabled = false);
			GameObject whisk = Obj("Whisk", null, 9f, -2f, -1f);
			TouchSprite(whisk, 1f, 4f, Anim("Whisk", 6));
			Obj("WhiskPoint", whisk, 0, -1.5f);
			Add<WhiskBehaviour>(whisk);

			GameObject manager = Obj("ScrambleEggManager");
			// The manager is at the origin, so this point is at world (102, 3), above the pan.
			Obj("PointForEggBowl", manager, 102f, 3f, -2f);
			Add<ScrambleEggManager>(manager, m => { m.whiskCamera = whiskCamera; m.cookingCamera = cookingCamera; });

			GameObject pan = Obj("Pan", null, 100f, -1f, 0);
			Picture(pan, 10f, 8f);
			Obj("BottlePoint", pan, 1f, 3f, -1f);
			GameObject panSurface = Obj("PanSurfaceCollider", pan);
			panSurface.layer = 2;
			Add<CapsuleCollider>(panSurface, c => { c.radius = 4f; c.height = 8f; c.isTrigger = true; });
			Add<EggPanBehaviour>(pan);
			GameObject oil = Obj("FryingOil", pan, 0, 0, -0.1f);
			Sprite(oil, 6f, 5f, Anim("Spread", 3, 8)).playAnimOnStart = false;
			Add<FryingOilBehaviour>(oil);
			GameObject egg = Obj("MainEgg", pan, 0, 0, -0.2f);
			// At half scale the 6 x 6 egg sprite and its collider cover 3 x 3 world units. The
			// collider starts disabled.
			egg.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			HiddenSprite(egg, 6f, 6f, Anim("Cooking", 7), Anim("Cooked", 1));
			Add<CapsuleCollider>(egg, c => { c.radius = 3f; c.height = 6f; c.enabled = false; });
			Add<MainEggBehaviour>(egg);
			for (int i = 0; i < 8; i++)
			{
				// Pieces run from x -2.5 to 2.4 in steps of 0.7, with y cycling -1, 0, 1 (i = 0..7
				// gives -1, 0, 1, -1, 0, 1, -1, 0).
				GameObject piece = Obj("ScrambledEgg" + (i + 1), pan, -2.5f + 0.7f * i, (i % 3) - 1f, -0.3f);
				piece.layer = 2;
				Sprite(piece, 1f, 1f, Anim("Piece", 1)).playAnimOnStart = false;
				// The piece triggers start disabled.
				Add<BoxCollider>(piece, b => { b.size = new Vector3(1f, 1f, 1f); b.isTrigger = true; b.enabled = false; });
				OilBubble(piece, Anim("Bubble", 3, 8, -1));
				Add<ScrambledEggBehaviour>(piece);
			}
			HiddenSprite(Obj("SplashAnimation", pan, 0, 1f, -0.4f), 4f, 3f, Anim("Splash", 4, 8));
			HiddenSprite(Obj("PouringAnimation", pan, 2f, 3f, -0.4f), 1f, 4f, Anim("Pour", 4, 8));
			WokSmokes(pan, -1f);

			// The three hands share one stop at (109, -4) and each waits at (109, -16).
			PandaHandBehaviour oilHand = PandaHand(null, 109f, -4f, -3f, 0, -12f, "PandaHandOil");
			GameObject drop;
			// OilBottle returns the drop prefab through "drop", and that prefab becomes the bottle
			// script's oilDropPrefab.
			Add<EggOilBottleBehaviour>(OilBottle(oilHand, out drop), b => b.oilDropPrefab = drop);

			PandaHandBehaviour eggHand = PandaHand(null, 109f, -4f, -3f, 0, -12f, "PandaHandEgg");
			GameObject eggBowl = Obj("EggBowl", eggHand.gameObject, 0, 2f, -0.2f);
			TouchSprite(eggBowl, 3f, 2f, Anim("Pour", 3)).playAnimOnStart = false;
			Obj("BowlEdge", eggBowl, -1.5f, 0.5f);
			Add<EggBowlBehaviour>(eggBowl);

			PandaHandBehaviour spoonHand = PandaHand(null, 109f, -4f, -3f, 0, -12f, "PandaHandWoodenSpoon");
			GameObject spoon = Obj("WoodenSpoon", spoonHand.gameObject, 0, 2f, -0.2f);
			// Box made a 1 x 3 x 1 collider, and it is deepened to 10 along z. The rigidbody has
			// no gravity and every axis frozen.
			Button(spoon, 1f, 3f).GetComponent<BoxCollider>().size = new Vector3(1f, 3f, 10f);
			Add<Rigidbody>(spoon, r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeAll; });
			Add<WoodenSpoonBehaviour>(spoon);

			GameObject frying = Obj("FryingEgg", null, 100f, 0, -5f);
			Effect(frying);
			// All three hands and FryingEggBehaviour start disabled. FryingEggBehaviour gets the
			// three hand objects.
			foreach (PandaHandBehaviour h in new[] { oilHand, eggHand, spoonHand }) h.enabled = false;
			Add<FryingEggBehaviour>(frying, f =>
			{
				f.pandaHandOil = oilHand.gameObject;
				f.pandaHandEgg = eggHand.gameObject;
				f.pandaHandWoodenSpoon = spoonHand.gameObject;
				f.enabled = false;
			});
		}
	}
}
