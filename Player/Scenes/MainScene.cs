// Set-up of the main building ("main") and of the guest prefabs: what the scripts look up there.
// The building is the root object; floor n is seen with the camera at y = 10 n, the road (the start
// screen) at x = -20. The camera starts in the building; the intro's clips hold it on the road.
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class MainScene
	{
		public const float FloorHeight = 10f;
		public const float RoadX = -20f;

		public static void Build()
		{
			Prefabs();
			GameObject building = Building();
			StartScreen();
			Car();
			Panda(building);
			Sounds();
			Lock();
			Add<CrossPromotionScript2>(Obj("CrossPromotion"), c => ((CrossPromotionScript)c).gameId = 3);
			Add<AndroidBackButton>(Obj("AndroidBackButton"));
			AdPopup();
		}

		/// <summary>The ad popup: hidden until AddsManager says an ad is due; it comes in front of the camera.</summary>
		private static void AdPopup()
		{
			GameObject popup = Obj("AddPopup", null, 0, 0, -9f);
			Button(popup, 8f, 5f);
			GameObject button = Obj("AddPopupButton", popup, 0, -1.5f, -0.1f);
			Button(button, 3f, 1f);
			Add<TextMesh>(Obj("Text", button, 0, 0, -0.1f));
			Add<AddPopupButtonBehaviour>(button);
			Add<TextMesh>(Obj("AddPopupTextLine1", popup, 0, 1f, -0.1f));
			Add<TextMesh>(Obj("AddPopupTextLine2", popup, 0, 0.3f, -0.1f));
			Add<Animation>(popup, a => a.playAutomatically = false);
			Clip(popup, "AddPopUp", 0.5f, "0.5:finilizeAppearing");
			Clip(popup, "AddPopDown", 0.5f, "0.5:finilizeDisappering");
			Add<AddPopupBehaviour>(popup);
		}

		/// <summary>MainBehaviour and the scrolling on the root; floors, road, seats, chairs, tables, plates and bins below it.</summary>
		private static GameObject Building()
		{
			GameObject building = Obj("MainBuilding");
			Add<BuildingScrollingBehaviour>(building);
			Speaker(building);
			for (int floor = 0; floor < 3; floor++)
			{
				Picture(Obj("Floor" + (floor + 1), building, 0, floor * FloorHeight, 5), 13.3f, FloorHeight);
			}
			Picture(Obj("Road", building, RoadX, 0, 5), 13.3f, FloorHeight);
			for (int i = 1; i <= 3; i++)
			{
				Add<SitBehaviour>(Obj("Sit" + i, building, 0.5f + 1.5f * i, -3.6f, 0), s => s.sitId = i);
			}

			GameObject plates = Obj("DirtyPlates", building);
			Add<DirtyPlatesGameBehaviour>(plates);
			GameObject sparks = ParticlePrefab("Main/Sparks");
			// Chairs 2n and 2n + 1 are on floor n: the trash area with id n + 1 cheers them.
			int chairId = 0;
			for (int floor = 0; floor < 3; floor++)
			{
				foreach (float x in new[] { -3f, 1.5f })
				{
					int id = chairId++;
					float y = floor * FloorHeight + 0.5f;
					GameObject chair = Obj("Chair" + id, building, x, y, 0);
					Add<ChairBehaviour>(chair, c => { c.chairId = id; c.floor = floor; });
					Obj("chairMarker", chair);
					GameObject table = Obj("Table" + id, building, x + 1.5f, y, 0.5f);
					Button(table, 1.5f, 1f);
					Add<TableBehaviour>(table);
					GameObject plate = Obj("Plate" + id, plates, x + 1.5f, y + 0.6f, 0.2f);
					TouchSprite(plate, 0.6f, 0.3f, Anim("Plate", 2));
					Speaker(plate);
					Add<DirtyPlateBehaviour>(plate, p => { p.plateId = id; p.sparks = sparks; p.cleaningPlateSound = Sound("S064PLATEONDIRTYPLATESTAND"); });
				}
			}
			GameObject piece = TrashPiece();
			// A bin on each floor, behind the plates (z 0.2, dragged at 0.1), so that a plate dropped on it is what the finger touches.
			for (int floor = 0; floor < 3; floor++)
			{
				GameObject bin = Obj("DishBin" + (floor + 1), plates, -5.5f, floor * FloorHeight + 3f, 0.3f);
				TouchSprite(bin, 1.2f, 1.2f, Anim("Fill", 4));
				Add<DishBinBehaviour>(bin);
				Picture(Obj("Glow", bin), 1.4f, 1.4f, false);
				TrashArea(building, floor, piece);
			}
			Decorations(building);

			GameObject trash = Obj("TrashBinSet", building, 5.5f, 3.5f, 0);
			Button(trash, 1f, 1f);
			Add<TrashBinSetBehaviour>(trash);
			// Added last, so that it starts after the plates: loading the save marks plates dirty.
			Add<MainBehaviour>(building, m => m.clickSound = Sound("S063CLICKONANIMALS"));
			return building;
		}

		/// <summary>The trash piece that the trash areas lay out.</summary>
		private static GameObject TrashPiece()
		{
			return Prefab("Main/TrashPiece", () =>
			{
				GameObject p = Obj("TrashPiece");
				TouchSprite(p, 0.5f, 0.5f, Anim("Trash", 4));
				Add<Rigidbody>(p, r => { r.useGravity = false; r.drag = 20f; r.constraints = RigidbodyConstraints.FreezeRotation; });
				Speaker(p);
				GameObject puff = ParticlePrefab("Main/TrashPuff");
				Add<TrashPieceBehaviour>(p, t => { t.particlePrefab = puff; t.trashPickClip = Sound("S053PICKUPTEASH"); t.maxPower = 40f; });
				return p;
			});
		}

		/// <summary>
		/// A trash area at the top of the floor: its own trigger is the bin's mouth (id floor + 1, so
		/// it cheers the floor's chairs); the pieces lie in the "spawnArea" trigger beside it.
		/// </summary>
		private static void TrashArea(GameObject building, int floor, GameObject piece)
		{
			GameObject area = Obj("TrashArea" + (floor + 1), building, 1f, floor * FloorHeight + 3.9f, 0.4f);
			area.layer = 2;
			Add<BoxCollider>(area, b => { b.size = new Vector3(1.2f, 1.2f, 1); b.isTrigger = true; });
			Sprite(Obj("trashbin", area), 1.2f, 1.2f, Anim("Frog", 2), Anim("Duck", 2));
			GameObject spawn = Obj("spawnArea", area, -4f, 0f);
			spawn.layer = 2;
			Add<BoxCollider>(spawn, b => { b.size = new Vector3(2.5f, 1f, 1); b.isTrigger = true; });
			Speaker(area);
			Add<TrashAreaBehaviour>(area, t =>
			{
				t.id = floor + 1;
				t.binIndex = floor == 0 ? 0 : 1;
				t.trashPrefab = piece;
				t.frogClip = Sound("S022TRASHBINOPENMOUTH");
				t.duckClip = Sound("S022OPENTRASHBINDUCK");
				t.frogBurgClip = Sound("S024FROGBURB");
				t.duckBurgClip = Sound("S024DUCKBURB");
			});
		}

		/// <summary>
		/// The mouse and its cheese plate (floor 0), the candles (floor 1), the lantern and the spider
		/// (floor 2): each reacts to a tap, and the guests of the floor that its script names cheer.
		/// </summary>
		private static void Decorations(GameObject building)
		{
			GameObject mice = Obj("MouseSet", building, -1.5f, -1.5f, 0.3f);
			GameObject plate = Obj("PlateOfCheese", mice);
			TouchSprite(plate, 0.8f, 0.4f, Anim("Empty", 1));
			Add<CheesePlateBehaviour>(plate);
			GameObject mouse = Obj("Mouse", mice, 2.5f, 0f, -0.1f);
			HiddenSprite(mouse, 0.6f, 0.4f, Anim("run", 2, 10, -1), Anim("GrabCheese", 4, 8), Anim("run with cheese", 2, 10, -1));
			Box(mouse, 0.6f, 0.4f);
			Add<UnityInputDetectorBehaviour>(mouse);
			Speaker(mouse);
			HiddenSprite(Obj("MouseEffects", mouse), 0.8f, 0.8f, Then(Anim("Smoke", 4, 12), UVAnimation.ANIM_END_ACTION.Hide));
			Add<Animation>(mouse, a => a.playAutomatically = false);
			Move(Clip(mouse, "RunInMouse", 1.5f, "0:ShowCheese", "0:PlayMouseRunning", "1.5:PlayMouseStealingCheese"), "", 'x', 2.5f, 0.5f);
			Move(Clip(mouse, "RunAwayWithCheese", 1.5f, "0:HideCheese", "0:PlayMouseRunningWithCheese"), "", 'x', 0.5f, 2.5f);
			Add<MouseBehaviour>(mouse, m => { m.mouseRunClip = Sound("S067MOUSERUNOUT"); m.mouseEatClip = Sound("S068MOUSEEATINGCHEESE"); m.mouseTouchClip = Sound("MouseTouched"); });

			GameObject candles = Obj("Candles", building, -1f, FloorHeight - 2f, 0.3f);
			TouchSprite(candles, 1.2f, 1.2f, Anim("Holder", 1));
			Speaker(candles);
			for (int i = 0; i < 3; i++)
			{
				GameObject flame = Obj("Flame" + (i + 1), candles, -0.4f + 0.4f * i, 0.5f, -0.05f);
				HiddenSprite(flame, 0.2f, 0.3f, Anim("Burn", 3, 8, -1));
			}
			Add<CandlesBehaviour>(candles, c => c.candleOnClip = Sound("S066CANDELON"));

			GameObject lantern = Obj("Lantern", building, -1f, 2 * FloorHeight - 2f, 0.3f);
			Button(lantern, 0.8f, 1.2f);
			Picture(Obj("Light", lantern), 1.6f, 1.6f);
			Speaker(lantern);
			Add<LanternBehaviour>(lantern, l => l.lanternOnClip = Sound("S065LANTERNON"));

			GameObject spiderSet = Obj("SpiderSet", building, 2.4f, 2 * FloorHeight + 3f, 0.3f);
			Sprite(Obj("Web", spiderSet, 0, 1f), 1f, 2f, Anim("Web", 1));
			GameObject spider = Obj("Spider", spiderSet);
			TouchSprite(spider, 0.6f, 0.6f, Anim("Look1", 3, 10), Anim("Look2", 3, 10), Anim("Look3", 3, 10));
			Speaker(spider);
			HiddenSprite(Obj("SpiderEffects", spiderSet), 0.8f, 0.8f, Then(Anim("Smoke", 4, 12), UVAnimation.ANIM_END_ACTION.Hide));
			Add<Animation>(spiderSet, a => a.playAutomatically = false);
			Move(Clip(spiderSet, "SpiderUp", 1f), "Spider", 'y', 0f, 3f);
			Move(Clip(spiderSet, "SpiderDown", 1f), "Spider", 'y', 3f, 0f);
			Add<SpiderBehaviour>(spider, b => b.spiderTouchedSound = Sound("SpiderTouched"));
		}

		/// <summary>
		/// The start screen on the road and the intro: the camera and the UI are children of the
		/// intro object until its clip ends. "StartScreen" holds the camera on the road;
		/// "StartAnimation" brings it into the building and calls the intro's methods on the way.
		/// </summary>
		private static void StartScreen()
		{
			GameObject intro = Obj("StartAnimation");
			GameObject camera = Obj("Main Camera", intro, 0, 0, -10);
			camera.tag = "MainCamera";
			Add<Camera>(camera);
			Add<AudioListener>(camera);

			GameObject ui = Obj("UI", intro, RoadX, 0, -1);
			Add<PlayButtonBehavior>(Button(Obj("PlayButton", ui, 0, -1.5f), 3f, 1.5f).gameObject);
			Add<ParticleEmitter>(Obj("PlayButtonSmokePoof", ui, 0, -1.5f), p => p.emit = false);
			Add<LoadForParentBehaviour>(Button(Obj("ParentsButton", ui, 5f, -3.8f), 1.5f, 1f).gameObject);

			GameObject home = Obj("HomeButton", camera, -5.8f, 4.2f, 5);
			Button(home, 1f, 1f);
			Add<HomeButtonBehaviour>(home);

			GameObject banner = Obj("AddBannerButton", camera, 4.5f, 4.3f, 5);
			Button(banner, 3f, 0.8f);
			Add<TextMesh>(Obj("Text", banner));
			Add<Animation>(banner, a => a.playAutomatically = false);
			Clip(banner, "PopOut", 0.5f);
			Add<AddBannerButtonBehaviour>(banner);

			GameObject debug = Obj("DebugButtons", camera, -6f, -1f, 5);
			Add<DebugButtonsBehaviour>(debug);
			int row = 0;
			foreach (string game in new[] { "05Soup", "06Yogurt", "07Washing", "08ScrambleEgg" })
			{
				GameObject button = Obj("Debug" + game, debug, 0, -0.8f * row++);
				Button(button, 0.6f, 0.6f);
				Add<TextMesh>(button, t => t.text = game);
			}

			Promotion(camera);

			Add<Animation>(intro, a => a.playAutomatically = false);
			AnimationClip still = Move(Move(Clip(intro, "StartScreen", 1f), "Main Camera", 'x', RoadX, RoadX), "Main Camera", 'y', 0, 0);
			still.wrapMode = WrapMode.Loop;
			AnimationClip clip = Clip(intro, "StartAnimation", 5f, "0.2:MakePlayButtonSmokePoof", "3:PopOutAddBannerButton", "3.5:AnimatePromotionScreen",
				"4:addNewAnimalAndPlayPandaAnimation", "5:startGame");
			Move(Move(clip, "Main Camera", 'x', RoadX, 0), "Main Camera", 'y', 0, 0);
			Add<StartAnimationBehaviour>(intro);
		}

		/// <summary>The promo tile: a spinner until the cross-promotion image has come, then it comes in.</summary>
		public static void Promotion(GameObject camera)
		{
			GameObject tile = Obj("ScreenPromotion", camera, 5.2f, 2.4f, 6);
			Button(tile, 2f, 1.5f);
			Add<Animation>(tile, a => a.playAutomatically = false);
			// The tile comes in from beyond the right edge; its script parks it there until the image has come.
			Move(Clip(tile, "ScreenIn", 0.5f, "0.5:OnScreenAnimation"), "", 'x', 9f, 5.2f);
			GameObject image = Obj("PromotionalImage", tile);
			Picture(image, 2f, 1.5f, false).sharedMaterial = new Material("") { name = "PromotionalImage" };
			Add<TexturePlane>(image, p => { p.width = 2f; p.height = 1.5f; });
			Add<tk2dAnimatedSprite>(Picture(Obj("LoadingImage", tile), 0.5f, 0.5f).gameObject);
			Add<tk2dTextMesh>(Obj("Text", tile));
			Speaker(Obj("PopUpSound", tile), Sound("PopUp"));
			Add<ScreenPromotionScript2>(tile);
		}

		/// <summary>The car: it drives in along the road to its stop, and out again.</summary>
		private static void Car()
		{
			GameObject car = Obj("CarSet", null, -30f, -3.5f, -0.5f);
			Button(car, 3f, 1.5f);
			Speaker(car);
			Picture(Obj("Car", car), 3f, 1.5f);
			Obj("CarPassengerMarker", car, 0.5f, -0.5f, -0.2f);
			Add<Animation>(car, a => a.playAutomatically = false);
			Move(Clip(car, "DriveIn", 2.5f, "2:stopAndShowPassenger", "2.5:setCarToReady"), "", 'x', -30f, -4.5f);
			Move(Clip(car, "DriveOut", 2f), "", 'x', -4.5f, 20f);
			Move(Clip(car, "PassBy", 3f), "", 'x', -30f, 20f);
			Add<CarSetBehaviour>(car, c => { c.carOpen = Sound("S062DOOROPEN"); c.carStop = Sound("S062CARSTOP"); c.carDriveAway = Sound("S061CARRUNNING"); });
		}

		private static void Panda(GameObject building)
		{
			GameObject panda = Obj("Panda", building, 5.5f, 1f, 0);
			Button(panda, 1.5f, 2f);
			Picture(Obj("HandDown", panda, 0.5f, 0), 0.4f, 0.4f);
			Picture(Obj("Hand", Obj("HandUp", panda, 0.5f, 0.6f)), 0.4f, 0.4f);
			GameObject head = Obj("Head", panda, 0, 0.7f);
			Sprite(Obj("Mouth", head, 0, -0.2f), 0.3f, 0.2f, Anim("Smile", 1), Anim("Wow", 1));
			Sprite(Obj("Eye", Obj("Eyes", head, 0, 0.2f)), 0.4f, 0.2f, Anim("Blink", 3, 10), Anim("Close", 1));
			Add<Animation>(panda, a => a.playAutomatically = false);
			Clip(panda, "PandaWaveAnimation", 1.5f, "0:hideHandDown", "0:showHandUp", "0:showSmile", "1.5:hideHandUp", "1.5:showHandDown", "1.5:showNormalMouth");
			Clip(panda, "PandaBlinkAnimation", 0.5f, "0:eyesClose", "0.5:eyesBlink");
			Add<PandaBehaviour>(panda);
		}

		/// <summary>Effects on the object, the music on its first child.</summary>
		private static void Sounds()
		{
			GameObject sounds = Obj("Sounds");
			GameObject music = Obj("Music", sounds);
			Speaker(music, null, true);
			Speaker(sounds);
			Add<SoundBehavior>(sounds, s =>
			{
				s.backgroundMusic = Sound("M4STARTSCREENMUSIC", 60f);
				s.objectSounds = new[] { Sound("M2MAINBUILDINGBACKGROUNDMUSIC", 60f), Sound("M4STARTSCREENMUSIC", 60f) };
			});
		}

		/// <summary>The parent lock window, hidden until something brings it up.</summary>
		private static void Lock()
		{
			GameObject parentLock = Obj("ParentLock", null, 0, 0, -6);
			Button(Obj("CloseButton", parentLock, 3f, 2.5f), 0.8f, 0.8f);
			Button(Obj("TapArea", parentLock, 0, -0.5f), 4f, 3f);
			Add<tk2dTextMesh>(Obj("TextTapNumber", Obj("Text", parentLock, 0, 1.8f)));
			Add<ParticleEmitter>(Obj("LockParticles", parentLock), p => p.emit = false);
			Speaker(Obj("LockSound", parentLock), Sound("LockTap", 0.3f));
			Add<ParentLock>(parentLock);
		}

		/// <summary>
		/// The guests: "Main/Animals/Full/ANIMALFullPrefab" (arriving and on a seat) and
		/// "Main/Animals/Table/ANIMALTable" (at a chair, with the thinking cloud of its game).
		/// </summary>
		private static void Prefabs()
		{
			GameObject cloud = Prefab("Main/Animals/ThinkingCloud", () =>
			{
				GameObject c = Obj("ThinkingCloud");
				Button(c, 1f, 0.8f);
				Add<ThinkingCloudBehaviour>(c);
				UVAnimation[] icons = Array.ConvertAll(Enum.GetNames(typeof(RestaurantClientBehaviour.GameType)), game => Anim(game, 1));
				Sprite(Obj("ThinkingCloudIcon", c, 0, 0, -0.1f), 0.6f, 0.5f, icons).playAnimOnStart = false;
				return c;
			});
			foreach (string animal in Enum.GetNames(typeof(MiniGameAnimalType)))
			{
				Prefab("Main/Animals/Full/" + animal + "FullPrefab", () =>
				{
					GameObject guest = Guest(animal, "FullPrefab");
					Obj("FeetMarker", guest, 0, -0.75f);
					return guest;
				});
				Prefab("Main/Animals/Table/" + animal + "Table", () =>
				{
					GameObject guest = Guest(animal, "Table");
					Obj("bottomMarker", guest, 0, -0.75f);
					Obj("cloudMarker", guest, 0.8f, 1.2f, -0.5f);
					guest.GetComponent<RestaurantClientBehaviour>().thinkingCloud = cloud;
					return guest;
				});
			}
		}

		private static GameObject Guest(string animal, string kind)
		{
			GameObject guest = Obj(animal + kind, null, 0, 0, -1);
			Button(guest, 1f, 1.5f);
			Speaker(guest);
			Sprite(Obj("Face", Obj("Expression", guest, 0, 0.4f, -0.1f)), 0.5f, 0.3f, Anim("Happy", 3, 10)).playAnimOnStart = false;
			Add<RestaurantClientBehaviour>(guest, r => { r.happySound = Sound(animal + " happy"); r.hungrySound = Sound(animal + " hungry"); });
			return guest;
		}
	}
}
