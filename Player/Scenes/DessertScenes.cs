// Set-ups of the ginger cookies ("miniGameGingerCookies"), toast ("miniGame09Toast") and milkshake
// ("miniGameMilkShake") mini-games.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	/// <summary>
	/// Each method builds one mini-game's objects directly. Every value a later lambda needs is
	/// first copied into a fresh local (id, detailId, cookie, type), so that each lambda holds that
	/// loop pass's value and not the shared for variable.
	/// </summary>
	public static class DessertScenes
	{
		/// <summary>Four walls on layer 2 just outside the screen of a camera at (x, 0) of half height 10.</summary>
		private static void Walls(GameObject parent, float x)
		{
			// The side walls stand at x ± 15 and the floor and ceiling at y ± 11.5, all offset by
			// the camera's x. A floor 3 thick at y -11.5 spans -13 to -10, so its inner face lies
			// exactly on the bottom edge of a view of half height 10.
			foreach (Vector3 wall in new[] { new Vector3(-15f, 0, 0), new Vector3(15f, 0, 0), new Vector3(0, -11.5f, 0), new Vector3(0, 11.5f, 0) })
			{
				GameObject side = Obj("Wall", parent, x + wall.x, wall.y);
				// Layer 2 is Unity's Ignore Raycast layer, so touches pass through the walls while
				// rigidbodies still collide with them.
				side.layer = 2;
				// A nonzero x marks a side wall (3 wide, 26 tall); the floor and ceiling have x 0
				// and get 30 wide by 3 tall. The tall side walls overlap the ends of the floor and
				// ceiling, so the corners stay closed.
				Add<BoxCollider>(side, b => b.size = wall.x != 0 ? new Vector3(3f, 26f, 1) : new Vector3(30f, 3f, 1));
			}
		}

		/// <summary>
		/// GingerCookieMiniGameBehaviour on the root, with the sounds, the places where a cookie and
		/// its details set come to, the box (cookies 1-3), the borders and three cookies, each with
		/// the hidden spots "Spot1" and "Spot2" that its details set ("Detail1", "Detail2") fills.
		/// </summary>
		public static void GingerCookies()
		{
			MainCamera(10f);
			GameObject root = Obj("GingerCookieGame");
			KitchenSounds().transform.parent = root.transform;
			Effect(root);
			Obj("GingerCookiePosition", root, -4f, 1f, 0);
			Obj("DetailsSetPosition", root, 7f, 0, 0);
			GameObject sparks = ParticlePrefab("MiniGames/Sparks");
			GameObject box = Obj("Box", root, -9f, -7f, 0);
			Picture(box, 6f, 2f);
			for (int i = 1; i <= 3; i++)
			{
				int id = i;
				// Box cookies sit at local x -0.9, 0.7 and 2.3 for i = 1, 2, 3, which are 1.6
				// apart inside the 6-wide box.
				GameObject boxCookie = Obj("BoxCookie" + i, box, -2.5f + 1.6f * i, 0, -0.1f);
				Picture(boxCookie, 1.2f, 1.2f);
				Add<BoxCookieBehaviour>(boxCookie, c => c.id = id);
			}
			Add<BoxBehaviour>(box, b => b.cookieSparks = sparks);
			GameObject borders = Obj("Borders", root);
			Walls(borders, 0);
			Add<GingerCookieBordersBehaviour>(borders);

			GameObject[] cookies = new GameObject[3];
			GameObject[] sets = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				int id = i + 1;
				// Cookies start at y 25, above a view of half height 10, and their details sets
				// start at y -25, below it. GingerCookiePosition (-4, 1) and DetailsSetPosition
				// (7, 0) are the places they come to.
				cookies[i] = Obj("GingerCookie" + id, root, -4f, 25f, 0);
				Picture(cookies[i], 6f, 6f);
				for (int d = 1; d <= 2; d++)
				{
					int detailId = d;
					// Spot1 lies at (-1.5, 1.5) and Spot2 at (1.5, -1.5) on the cookie. Its
					// detailId is the key that a Detail with the same detailId matches.
					GameObject spot = Obj("Spot" + d, cookies[i], d == 1 ? -1.5f : 1.5f, d == 1 ? 1.5f : -1.5f, -0.1f);
					Picture(spot, 1f, 1f);
					Add<GingerCookieDetailBehaviour>(spot, s => s.detailId = detailId);
				}
				Add<GingerCookieBehaviour>(cookies[i], c => { c.id = id; c.cookieSparks = sparks; });

				// cookies[i] cannot be captured directly, because i is shared across loop passes
				// and ends at 3, which would index past the array.
				GameObject cookie = cookies[i];
				sets[i] = Obj("DetailsSet" + id, root, 7f, -25f, -0.5f);
				for (int d = 1; d <= 2; d++)
				{
					int detailId = d;
					// Detail1 sits 2 above its set's centre and Detail2 2 below, which mirrors the
					// two spots' ids.
					GameObject detail = Obj("Detail" + d, sets[i], 0, d == 1 ? 2f : -2f);
					Button(detail, 1f, 1f);
					// Without gravity, a dragged detail stays where it is put. With z frozen, it
					// stays in the picture plane, at the set's depth of -0.5.
					Add<Rigidbody>(detail, r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ; });
					Add<DetailBehaviour>(detail, b => b.detailId = detailId);
				}
				Add<DetailsSetBehaviour>(sets[i], s => s.gingerCookie = cookie);
			}
			Add<GingerCookieMiniGameBehaviour>(root, g => { g.gingerCookies = cookies; g.detailsSets = sets; });
		}

		/// <summary>
		/// Game9ManagerScript with two cameras: the toaster ("ToastGame", at x 0: the bread in the
		/// panda's hand, the toaster's bottom, lever, animation and smoke), then the toast
		/// ("SpreadGame", at x 100) that the chocolate sauce is dropped on.
		/// </summary>
		public static void Toast()
		{
			Camera toastCamera = MainCamera(10f, 0, 0, "ToastCamera");
			Camera spreadCamera = MainCamera(10f, 100f, 0, "SpreadCamera");
			// Both cameras exist from the start, but only the toaster view at x 0 is shown. The
			// 100-unit gap keeps the spread view's objects out of the toaster camera's sight.
			spreadCamera.enabled = false;
			KitchenSounds();

			GameObject spread = Obj("SpreadGame", null, 100f, 0, 0);
			Effect(spread);
			PandaHandBehaviour sauceHand = PandaHand(spread, 9f, -3f, -2f);
			// Local to SpreadGame at x 100, this places the hand at world (109, -3, -2), on the
			// right edge of the spread view.
			sauceHand.transform.localPosition = new Vector3(9f, -3f, -2f);
			GameObject sauce = Obj("ChocolateSauce", sauceHand.gameObject, 0, 1.5f, -0.2f);
			TouchSprite(sauce, 1f, 3f, Anim("Open", 1)).playAnimOnStart = false;
			Obj("ChocoLid", sauce, 0, -1.5f);
			// Prefab receives a factory that builds the drop (a 0.6 picture at z -0.5), and the
			// sauce keeps the resulting object to spawn drops from.
			GameObject drop = Prefab("MiniGames/ChocoDrop", () => { GameObject d = Obj("ChocoDrop", null, 0, 0, -0.5f); Picture(d, 0.6f, 0.6f); return d; });
			Add<ChocolateSauceBehaviour>(sauce, c => c.chocoSauceDropPrefab = drop);
			GameObject toast = Obj("Toast", spread, 0, 0, 0);
			// The toast ignores raycasts, so touches reach what lies in front of it. Its 7 by 7
			// trigger, 1 deep, reports the drops that land on it without stopping them.
			toast.layer = 2;
			Picture(toast, 7f, 7f);
			Add<BoxCollider>(toast, b => { b.size = new Vector3(7f, 7f, 1f); b.isTrigger = true; });
			Add<ToastedBreadBehaviour>(toast);

			GameObject game = Obj("ToastGame");
			Effect(game);
			GameObject bottom = Obj("ToasterBottom", game, 0, -4f, 0);
			Picture(bottom, 3f, 1f);
			Box(bottom, 3f, 1f);
			Picture(Obj("Toaster", game, 0, -2f, 1f), 5f, 5f);
			Sprite(Obj("ToastingAnimation", game, 0, -2f, 0.5f), 5f, 5f, Anim("Toasting", 4)).playAnimOnStart = false;
			// The smoke emitter is built switched off and emits only once something turns emit on.
			Add<ParticleEmitter>(Obj("Smoke", game, 0, 1f, -1f), e => e.emit = false);
			GameObject lever = Obj("Lever", game, 3f, 0, -1f);
			Button(lever, 1f, 1f);
			Speaker(lever);
			Add<ToasterLeverBehaviour>(lever, l => l.toastingClip = Sound("Toasting", 2f));
			PandaHandBehaviour breadHand = PandaHand(game, -8f, -2f, -2f);
			breadHand.transform.localPosition = new Vector3(-8f, -2f, -2f);
			GameObject bread = Obj("Bread", breadHand.gameObject, 0, 1.5f, -0.2f);
			TouchSprite(bread, 2f, 2f, Anim("Toasted", 1)).playAnimOnStart = false;
			// Only rotation is frozen here, so unlike the details the bread may move in z.
			Add<Rigidbody>(bread, r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeRotation; });
			Add<Animation>(bread, a => a.playAutomatically = false);
			Move(Clip(bread, "PopUp", 0.5f), "", 'y', -2f, 2f);
			Add<BreadBehaviour>(bread);

			Add<Game9ManagerScript>(Obj("Game9Manager"), g => { g.toastCamera = toastCamera; g.spreadCamera = spreadCamera; });
		}

		/// <summary>
		/// MilkShakeBehavior and MilkShakeProjectBehavior with two cameras: the mixer at x 0 (the milk
		/// bottle in the panda's hand, two plates of ingredients on a shelf, the lid and the button),
		/// then the milkshake at x 100 (the cream bottle in the panda's hand, the cherries on a shelf).
		/// </summary>
		public static void MilkShake()
		{
			Camera mixing = MainCamera(10f, 0, 0, "MixingCamera");
			// Unlike the toast game, both views stay enabled, and the managers at the end of this
			// method each get both cameras.
			Camera shake = MainCamera(10f, 100f, 0, "MilkShakeCamera");
			KitchenSounds();
			Effect();

			GameObject mixer = Obj("Mixer", null, -3f, 0, 1f);
			Picture(mixer, 6f, 9f);
			Obj("EntranceCheck", mixer, 0, 4f);
			Obj("MilkPourPoint", mixer, 2f, 6f, -2f);
			Obj("LeftMixerBoundPosition", mixer, -2f, 3f, -1f);
			Obj("RightMixerBoundPosition", mixer, 2f, 3f, -1f);
			Obj("MilkLevel", mixer, 0, 0);
			GameObject water = Obj("WaterSurface", mixer, 0, 0, -1f);
			water.layer = 2;
			// The milk surface is a trigger that ignores raycasts. Local y 0 on the mixer at (-3,
			// 0) puts it at world (-3, 0).
			Add<BoxCollider>(water, b => { b.size = new Vector3(6f, 1f, 4f); b.isTrigger = true; });
			GameObject bottom = Obj("MixerBottom", mixer, 0, -4.5f, -1f);
			bottom.layer = 2;
			// The bottom is solid, so falling ingredients stop on it at world y -4.5.
			Add<BoxCollider>(bottom, b => b.size = new Vector3(6f, 1f, 4f));
			GameObject milk = Obj("Milk", mixer, 0, 0, -0.5f);
			Sprite(Obj("MilkAnim", milk), 5f, 8f, Anim("Flip", 3, 8), Anim("Mix1", 4, 8), Anim("Mix2", 4, 8)).playAnimOnStart = false;
			Add<MilkBehavior>(milk);
			GameObject stream = Obj("MilkStream", mixer, 2f, 4f, -0.6f);
			HiddenSprite(Obj("StreamSprite", stream), 0.5f, 4f, Anim("Pour", 4, 8));
			Add<MilkStreamBehavior>(stream);
			GameObject flow = Obj("MilkFlow", mixer, 0, -3f, -0.4f);
			HiddenSprite(Obj("FlowSprite", flow), 5f, 1f, Anim("Flow", 2, 8, -1));
			Add<MilkStreamFlowBehavior>(flow);
			GameObject lid = Obj("Lid", mixer, 0, 5f, -0.7f);
			PictureWithClip(lid, 6f, 1f, "CloseLid", 0.5f);
			Add<LidBehavior>(lid);
			GameObject button = Obj("MixButton", null, 4f, -3f, -1f);
			Box(button, 1.5f, 1.5f);
			Add<UnityInputDetectorBehaviour>(button);
			Sprite(Obj("ButtonLight", button), 1.5f, 1.5f, Anim("Blink", 2, 4, -1)).playAnimOnStart = false;
			Add<buttonBehavior>(button);

			PandaHandBehaviour milkHand = PandaHand(null, 8f, -3f, -2f);
			// The bottle hangs under the hand's "handItem" child. If that child were missing, Find
			// would return null and .gameObject would throw.
			Add<MilkBottleBehaviour>(Button(Obj("MilkBottle", milkHand.transform.Find("handItem").gameObject, 0, 0.5f), 1.5f, 3f).gameObject);
			Obj("BottleHidePosition", null, 15f, 15f);

			GameObject plates = Shelf(Obj("Mixing"), "PlateShelf", 0, -7.5f, -16f, -3f);
			for (int p = 1; p <= 2; p++)
			{
				int type = p;
				// Plate 1 at x -5 carries bananas and plate 2 at x 5 carries chocolate. Its
				// plateId and ingredientType are both p, so each plate's type matches its id.
				GameObject plate = Obj("Plate" + p, plates, p == 1 ? -5f : 5f, 0, -0.5f);
				Button(plate, 3f, 1.5f);
				Add<MilkPlateBehavior>(plate, m => { m.plateId = type; m.ingredientType = type; });
				for (int i = 0; i < 3; i++)
				{
					// Three ingredients per plate sit at local x -0.8, 0 and 0.8.
					GameObject ingredient = Obj((p == 1 ? "Banana" : "Chocolate") + (i + 1), plate, -0.8f + 0.8f * i, 0.3f, -0.1f);
					Picture(ingredient, 0.6f, 0.6f);
					// The collider starts disabled, so ingredients neither collide nor take
					// touches until something enables it.
					Add<SphereCollider>(ingredient, c => { c.radius = 0.3f; c.enabled = false; });
					Add<Rigidbody>(ingredient, r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezePositionZ; });
					Add<IngredientBehavior>(ingredient, g => g.Type = type);
				}
			}

			GameObject glass = Obj("MilkShake", null, 100f, 0, 0);
			Picture(glass, 8f, 10f);
			Obj("ChocolateCenter", glass, 0, 0, -0.5f);
			Obj("CompleteEffectPoint", glass, 0, 2f, -2f);
			Obj("BottleHidePoint", glass, 15f, 10f);
			PandaHandBehaviour creamHand = PandaHand(glass, 8f, -3f, -2f);
			GameObject cream = Obj("CreamBottle", creamHand.transform.Find("handItem").gameObject, 0, 0.5f);
			Button(cream, 1.5f, 3f);
			Speaker(cream);
			GameObject blob = PicturePrefab("MiniGames/WhippedCream", 0.8f, 0.8f);
			Add<CreamBottleBehavior>(cream, c => { c.creamClip = Sound("S024ADDFRUITINMILK"); c.WhippedCreamPrefab = blob; });
			GameObject cherryPlate = Obj("CherryPlate", Shelf(glass, "CherryShelf", 0, -7.5f, -16f, -3f), 0, 0, -0.5f);
			Picture(cherryPlate, 6f, 1.5f);
			GameObject surface = Obj("PlateSurface", cherryPlate, 0, 0.3f, -0.1f);
			surface.layer = 2;
			// A radius-1 trigger on layer 2 detects a cherry over the plate without blocking
			// touches.
			Add<SphereCollider>(surface, c => { c.radius = 1f; c.isTrigger = true; });
			Add<CherryPlateBehavior>(cherryPlate);
			for (int i = 1; i <= 6; i++)
			{
				int id = i;
				// Cherries step 0.9 from x -2.5, so cherry 6 sits at 2.0 and all six stay inside
				// the 6-wide plate.
				GameObject cherry = Obj("Cherry" + i, cherryPlate, -2.5f + 0.9f * (i - 1), 0.3f, -0.2f);
				Picture(cherry, 0.7f, 0.7f);
				Add<SphereCollider>(cherry, c => c.radius = 0.35f);
				Add<UnityInputDetectorBehaviour>(cherry);
				Add<CherryBehavior>(cherry, c => c.cherryId = id);
			}

			GameObject manager = Obj("MilkShakeManager");
			// Both managers sit on the same object and receive the same two cameras; the project
			// behaviour also gets the sparks.
			Add<MilkShakeBehavior>(manager, m => { m.MixingCamera = mixing; m.MilkShakeCamera = shake; });
			Add<MilkShakeProjectBehavior>(manager, m => { m.MixingCamera = mixing; m.MilkShakeCamera = shake; m.spark = ParticlePrefab("MiniGames/Sparks"); });
		}
	}
}
