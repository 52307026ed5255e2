// Set-ups of the two soup mini-games: "miniGame05Soup" (SoupGameBehavior, one script for the whole
// game) and "miniGameCornSoup" (CornSoupManager with a manager and a camera for each step). Both cut
// the same onion, peel corn, melt butter in a pan, fry the onion and stir the soup.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class SoupScenes
	{
		/// <summary>
		/// The onion: its top is cut off by a tap, then the cut lines (lineId 0, 1, 2) one by one, then
		/// the knife chops it (ownChoppingBehaviour, off until the onion has turned).
		/// </summary>
		private static GameObject Onion()
		{
			GameObject slice = PicturePrefab("MiniGames/OnionSlice", 0.4f, 1.5f);
			return Prefab("MiniGames/Onion", () =>
			{
				GameObject onion = Obj("Onion", null, 0, 0, -1);
				GameObject main = Obj("OnionMain", onion);
				Sprite(main, 4f, 3f, Anim("Peeled", 1)).playAnimOnStart = false;
				Add<SpriteCutter>(main);
				Add<ownChoppingBehaviour>(main, c => c.enabled = false);
				Add<ownChopSlicesBehaviour>(Obj("Slices", main, 2.5f, 0, -0.1f), c => { c.slicePrefab = slice; c.enabled = false; });

				OnionCuts<ownOnionUpperCutBehaviour, ownOnionCutLineBehaviour, ownCutLineShiningBehaviour>(onion, (l, id) => l.lineId = id);
				Obj("HandPoint", onion, -3f, 0, -0.5f);
				Obj("KnifePoint", onion, 2.5f, 0, -0.5f);
				Add<ownOnionCutting>(onion);
				return onion;
			});
		}

		/// <summary>The knife and the holding hand: children of the cutting object until the onion takes them.</summary>
		private static void KnifeAndHand(GameObject cutting)
		{
			GameObject knife = Knife(cutting, "Knife", 11f, -6f);
			Speaker(knife);
			Add<ownChopKnifeBehaviour>(knife, k => k.cutOnionClip = Sound("S011CHOPCARROT"));
			GameObject hand = Obj("Hand", cutting, -11f, -6f, -2f);
			Picture(hand, 2f, 2f);
			Add<ownChopHandBehaviour>(hand);
		}

		/// <summary>A corn cob of seven kernels (capsules) in a column, peeled by sweeping over them.</summary>
		private static GameObject Corn(GameObject parent, string name, float x, float y, float z)
		{
			GameObject corn = Obj(name, parent, x, y, z);
			Picture(corn, 2f, 8f);
			for (int i = 0; i < 7; i++)
			{
				GameObject piece = Obj("cornPiece" + (i + 1), corn, 0, -3f + i, -0.1f);
				Picture(piece, 1f, 1f);
				Add<CapsuleCollider>(piece, c => { c.radius = 0.5f; c.height = 1f; });
				Add<OnCornPieceIdentifier>(piece);
			}
			return corn;
		}

		/// <summary>A peeled kernel: it falls off the cob, and lies on a dish later on.</summary>
		private static GameObject Kernel()
		{
			return Prefab("MiniGames/cornRiceOutSide", () =>
			{
				GameObject kernel = Obj("cornRiceOutSide");
				kernel.layer = 2;
				Picture(kernel, 0.5f, 0.5f);
				Add<CapsuleCollider>(kernel, c => { c.radius = 0.25f; c.height = 0.5f; });
				Add<Rigidbody>(kernel);
				return kernel;
			});
		}

		/// <summary>
		/// The butter in the pan: the butter ("butterMelt") follows the finger within the pan's walls and
		/// melts the mask of "butterBg" (16 x 16 pixels, an 8-pixel brush) where it passes.
		/// </summary>
		private static GameObject ButterPan(GameObject parent, string name, float y)
		{
			GameObject pan = Obj(name, parent, 0, y, -1f);
			pan.layer = 2;
			Add<SphereCollider>(pan, c => { c.radius = 6f; c.isTrigger = true; });
			foreach (Vector3 wall in new[] { new Vector3(-7.5f, 0, 0), new Vector3(7.5f, 0, 0), new Vector3(0, -7.5f, 0), new Vector3(0, 7.5f, 0) })
			{
				GameObject side = Obj("Wall", pan, wall.x, wall.y);
				side.layer = 2;
				Add<BoxCollider>(side, b => b.size = wall.x != 0 ? new Vector3(3f, 18f, 1) : new Vector3(18f, 3f, 1));
			}
			GameObject surface = Obj("butterBg", pan, 0, 0, 0.5f);
			WipedPicture(surface, 12f, 12f, "_MainTex");
			Sprite(surface, 12f, 12f);
			GameObject bubble = PicturePrefab("MiniGames/ButterBubble", 0.5f, 0.5f);
			Add<ButterSurface>(surface, b => b.butterBubble = bubble);
			GameObject butter = Obj("butterMelt", surface, 0, 0, -0.3f);
			Picture(butter, 1.5f, 1.5f);
			butter.layer = 2;
			Box(butter, 1.5f, 1.5f);
			Add<Rigidbody>(butter, r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ; });
			Obj("wokBorder", pan, 0, 0, -0.5f);
			Picture(Obj("butterBlock", parent, 10f, 7f, -1f), 2f, 2f);
			return pan;
		}

		private static void Smoke(GameObject parent, string name)
		{
			Add<ParticleEmitter>(Obj(name, parent, 0, 0, -2f), p => p.emit = false);
		}

		/// <summary>
		/// "miniGame05Soup": SoupGameBehavior on the root, whose children are the three backgrounds
		/// (bg_first: the onion; bg_third: the corn; bg_second: the pan), the pot, the shelf with the
		/// two dishes, the spoon and the panda's hand. The pan and the pot wait off the screen (y -40)
		/// until their steps; they are drop zones (layer 2), so that a dish dropped on them is what
		/// the finger touches.
		/// </summary>
		public static void Soup()
		{
			MainCamera(10f);
			KitchenSounds();
			Effect();
			GameObject root = Obj("SoupGame");

			GameObject first = Obj("bg_first", root, 0, 0, 10f);
			Picture(first, 26.6f, 20f);
			GameObject cutting = Obj("CutttingOnionManager", Obj("onionCutGame", first, 0, 0, -10f));
			KnifeAndHand(cutting);
			Add<ownCutting>(cutting, c => c.onion = Onion());

			Corn(Picture(Obj("bg_third", root, 0, 0, 10f), 26.6f, 20f, false).gameObject, "corn", 0, -40f, -0.1f);

			GameObject second = Obj("bg_second", root, 0, 0, 10f);
			Picture(second, 26.6f, 20f, false);
			GameObject pan = ButterPan(Obj("panPos", second, 0, -1f, -9f), "pan", -40f);
			Smoke(pan, "SmokeEffect");
			Smoke(pan, "SmokePoofEffect");

			GameObject pot = Obj("pot", root, 0, -40f, 0);
			pot.layer = 2;
			Add<SphereCollider>(pot, c => { c.radius = 5f; c.isTrigger = true; });
			GameObject soup = Obj("soup", pot, 0, 0, -0.5f);
			Picture(soup, 8f, 8f);
			Picture(Obj("onionSoup", pot, 0, 0, -0.6f), 8f, 8f, false);
			Picture(Obj("cornSoup", pot, 0, 0, -0.7f), 8f, 8f, false);
			Picture(Obj("handle", pot, 4f, 0, -1f), 1f, 4f);

			GameObject shelf = Shelf(root, "shelf", 0, -7.5f, -16f, -3f);
			Button(Obj("dish", shelf, -4f, 0, -0.5f), 4f, 2.5f);
			Button(Obj("dish1", shelf, 4f, 0, -0.5f), 4f, 2.5f);
			Button(Obj("spoon", root, 11f, 15f, -3f), 1f, 3f);
			PandaHand(Obj("pandaHandContainer", root, 11f, -5f, -3f), 0, 0, 0);

			GameObject onionPiece = Prefab("MiniGames/onionPiece", () =>
			{
				GameObject piece = Obj("onionPiece");
				piece.layer = 2;
				Sprite(piece, 0.5f, 0.5f, Anim("Fried", 1));
				Box(piece, 0.5f, 0.5f);
				Add<Rigidbody>(piece);
				HiddenSprite(Obj("b1", piece, -0.2f, 0, -0.1f), 0.2f, 0.2f, Anim("Bubble", 3, 8, -1));
				HiddenSprite(Obj("b2", piece, 0.2f, 0, -0.1f), 0.2f, 0.2f, Anim("Bubble", 3, 8, -1));
				return piece;
			});
			Add<SoupGameBehavior>(root, g => { g.onionPiece = onionPiece; g.cornOff = Kernel(); });
		}

		/// <summary>
		/// "miniGameCornSoup": CornSoupManager and one place and camera for each step, 100 units apart:
		/// the onion (CuttingOnionManager), the corn (PeelingCornManager), the pan (FryingOnionManager)
		/// and the pot (SoupPotManager); the last three are off until their step.
		/// </summary>
		public static void CornSoup()
		{
			Camera[] cameras = new Camera[4];
			string[] names = { "CuttingOnionCamera", "PeelingCornCamera", "FryingOnionCamera", "SoupPotCamera" };
			for (int i = 0; i < 4; i++)
			{
				cameras[i] = MainCamera(10f, 100f * i, 0, names[i]);
				cameras[i].enabled = i == 0;
			}
			KitchenSounds();
			Effect();

			GameObject cutting = Obj("CutttingOnionManager");
			KnifeAndHand(cutting);
			Add<CuttingOnionManager>(cutting, c => c.onion = Onion());

			GameObject peeling = Obj("PeelingCornManager", null, 100f, 0, 0);
			Corn(peeling, "corn", 0, 1f, 5f);
			Add<PeelingCornManager>(peeling, p => { p.fallingCorn = Kernel(); p.enabled = false; });

			GameObject frying = Obj("FryingOnionManager", null, 200f, 0, 0);
			GameObject pan = ButterPan(frying, "Pan", -1f);
			pan.GetComponentInChildren<ButterSurface>().enabled = false;
			Obj("DropPoint", pan, 0, 0, -1f);
			Add<FryingOnionPan>(pan);
			WokSmokes(frying, -3f);
			GameObject dish = Obj("OnionDish", Shelf(frying, "Shelf", 0, -7.5f, -16f, -3f), -4f, 0, -0.5f);
			TouchSprite(dish, 4f, 2.5f, Anim("Dish", 1));
			Add<FryingOnionDish>(dish);
			for (int i = 0; i < 5; i++)
			{
				GameObject piece = Obj("FryingOnionPiece" + (i + 1), dish, -1.2f + 0.6f * i, 0, -0.1f);
				Sprite(piece, 0.5f, 0.5f, Anim("Fried", 1)).playAnimOnStart = false;
				Box(piece, 0.5f, 0.5f).enabled = false;
				OilBubble(piece, Anim("Bubble1", 3, 8, -1), Anim("Bubble2", 3, 8, -1));
				Add<FryingOnionPiece>(piece);
			}
			PandaHandBehaviour hand = PandaHand(frying, 11f, -4f, -3f);
			hand.enabled = false;
			GameObject spoon = Obj("WoodenSpoon", hand.gameObject, 0, 1f, -0.2f);
			Button(spoon, 1f, 3f);
			Add<FryingOnionWoodenSpoon>(spoon);
			Add<FryingOnionManager>(frying, f => { f.butterMeltFirstClip = Sound("S058BUTTERMELTING"); f.butterMeltSecondClip = Sound("S058BUTTERMELTING"); f.enabled = false; });

			GameObject potStep = Obj("SoupPotManager", null, 300f, 0, 0);
			Add<WokSmokeBehaviour>(Add<ParticleEmitter>(Obj("PotSmoke", potStep, 0, 0, -3f), e => e.emit = false).gameObject);
			GameObject pot = Obj("Pot", potStep, 0, 1f, 0);
			pot.layer = 2;
			Add<SphereCollider>(pot, c => { c.radius = 5f; c.isTrigger = true; });
			Picture(Obj("Soup", pot, 0, 0, -0.5f), 8f, 8f);
			HiddenSprite(Obj("onionSoup", pot, 0, 0, -0.6f), 8f, 8f, Anim("Layer", 1));
			HiddenSprite(Obj("cornSoup", pot, 0, 0, -0.7f), 8f, 8f, Anim("Layer", 1));
			Add<PotSoupBehaviour>(pot);
			GameObject potShelf = Shelf(potStep, "Shelf", 0, -7.5f, -16f, -3f);
			foreach (string name in new[] { "OnionDish", "CornDish" })
			{
				GameObject cookingDish = Obj(name, potShelf, name == "CornDish" ? 4f : -4f, 0, -0.5f);
				TouchSprite(cookingDish, 4f, 2.5f, Anim("Dish", 1));
				Add<CookingDish>(cookingDish);
			}
			GameObject stirrer = Obj("PotSpoon", potStep, 4f, 1f, -1f);
			Button(stirrer, 1f, 4f);
			Add<SoupPotSpoon>(stirrer, p => p.enabled = false);
			Add<SoupPotManager>(potStep, p => p.enabled = false);

			Add<CornSoupManager>(Obj("CornSoup"), c =>
			{
				c.cuttingOnionCamera = cameras[0];
				c.peelingCornCamera = cameras[1];
				c.fryingOnionCamera = cameras[2];
				c.soupPotCamera = cameras[3];
			});
		}
	}
}
