// Set-ups of the two clean-up mini-games that end back in the main building: setting the table
// ("miniGameSetTheTable") and recycling ("miniGameRecycle").
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class CleanUpScenes
	{
		/// <summary>
		/// SetTheTableManager: the cloth in the panda's hand wipes the leftovers ("LeftOver") off the
		/// table, a table-cloth swatch from the shelf is dropped on the table, then the panda hands
		/// over each item of cutlery in turn, to be dropped on its shadow ("Shadow" + its name).
		/// </summary>
		public static void SetTheTable()
		{
			MainCamera(10f);
			KitchenSounds();
			Effect();
			Picture(Obj("TableBackground", null, 0, 0, 2f), 20f, 14f);
			GameObject table = Obj("TableCloth", null, 0, 0, 1f);
			table.layer = 2;
			Sprite(table, 16f, 10f, Anim("Pattern", 4)).playAnimOnStart = false;
			Add<BoxCollider>(table, b => { b.size = new Vector3(16f, 10f, 1f); b.isTrigger = true; });
			Add<MainTableClothBehaviour>(table);
			foreach (Vector2 at in new[] { new Vector2(-4f, 2f), new Vector2(3f, 3f), new Vector2(-2f, -2f), new Vector2(4f, -1f) })
			{
				GameObject leftover = Obj("LeftOver", null, at.x, at.y, 0);
				Sprite(leftover, 1f, 1f, Anim("Food", 18)).playAnimOnStart = false;
				Add<Rigidbody>(leftover, r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ; });
				Add<LeftoverBehaviour>(leftover);
			}

			PandaHandBehaviour clothHand = PandaHand(null, 9f, -4f, -2f);
			clothHand.transform.localPosition = new Vector3(9f, -4f, -2f);
			GameObject cloth = Obj("Cloth", clothHand.gameObject, 0, 1.5f, -0.2f);
			TouchSprite(cloth, 1.5f, 1.5f, Anim("Dirty", 2)).playAnimOnStart = false;
			cloth.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 10f);
			Add<ClothBehaviour>(cloth);

			GameObject shelf = Shelf(null, "Shelf", 0, -7.5f, -16f, -3f);
			string[] swatches = { "Red", "Blue", "Green" };
			for (int i = 0; i < swatches.Length; i++)
			{
				int pattern = i + 1;
				GameObject swatch = Obj("TableCloth" + swatches[i], shelf, -4f + 4f * i, 0, -0.5f);
				TouchSprite(swatch, 2f, 1.5f, Anim("Swatch", 1));
				Add<SelectableTableCloth>(swatch, s => s.patternNumber = pattern);
			}

			string[] cutlery = { "Plate", "Knife", "Fork", "Spoon" };
			GameObject sets = Obj("Sets", null, 0, 0, 0.5f);
			for (int i = 0; i < cutlery.Length; i++)
			{
				Add<ShadowCutleryBehaviour>(HiddenSprite(Obj("Shadow" + cutlery[i], sets, -4.5f + 3f * i, 0), 1.5f, 2f, Anim("Chopsticks", 1)).gameObject);
			}
			Add<SetsManager>(sets);
			GameObject sparkles = ParticlePrefab("MiniGames/Sparkles");
			foreach (string name in cutlery)
			{
				PandaHandBehaviour hand = PandaHand(null, 9f, -4f, -2f, 0, -12f, "PandaHand" + name);
				hand.enabled = false;
				GameObject item = Obj(name, hand.gameObject, 0, 1.5f, -0.2f);
				TouchSprite(item, 1.5f, 2f, Anim("Chopsticks", 1)).playAnimOnStart = false;
				Add<CutleryBehaviour>(item, c => c.sparkles = sparkles);
			}
			Add<SetTheTableManager>(Obj("SetTheTableManager"));
		}

		/// <summary>
		/// MiniGameRecycleBehaviour: eight pieces of waste under "WasteSet" fall onto the "ground"
		/// between the side boards ("IpadDampBoard") and go to the bins 1-4 (their targetBinId) below.
		/// The pieces lie at different depths, the first in front.
		/// </summary>
		public static void Recycle()
		{
			Camera camera = MainCamera(10f, 0, 0, "RecycleCamera");
			KitchenSounds();
			GameObject game = Obj("RecycleGame");
			Speaker(game);
			Effect(game);
			GameObject ground = Obj("ground", null, 0, -10.5f, 0);
			Add<BoxCollider>(ground, b => b.size = new Vector3(30f, 2f, 10f));
			GameObject boards = Obj("IpadDampBoard");
			foreach (float x in new[] { -14.3f, 14.3f }) Add<BoxCollider>(Obj("DampBoard", boards, x, 0), b => b.size = new Vector3(2f, 30f, 10f));
			Obj("BottomPosition", null, 0, -8.5f);

			GameObject spark = ParticlePrefab("MiniGames/DropStar");
			for (int i = 1; i <= 4; i++)
			{
				int id = i;
				GameObject bin = Obj("TrashBin" + i, null, -15f + 6f * i, -5f, 1f);
				Picture(bin, 3f, 4f);
				Speaker(bin);
				Obj("TrashDestroyPoint", bin, 0, 1.5f);
				Picture(Obj("TrashBinCloseLid", bin, 0, 2f, -0.1f), 3f, 0.5f);
				Picture(Obj("TrashBinOpenLid", bin, 0, 2.5f, -0.1f), 3f, 0.5f, false);
				Add<TrashBinBehaviour>(bin, b => { b.binId = id; b.sparkPrefab = spark; b.burbClipFirst = Sound("S024FROGBURB"); b.burbClipSecond = Sound("S024DUCKBURB"); });
			}

			GameObject waste = Obj("WasteSet");
			Speaker(waste);
			for (int i = 1; i <= 8; i++)
			{
				int target = (i - 1) % 4 + 1, id = i;
				GameObject piece = Obj("Waste" + i, waste, -9f + 2f * i, 6f, -0.9f + 0.1f * i);
				Button(piece, 1f, 1f);
				Speaker(piece);
				Add<Rigidbody>(piece, r => r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ);
				Add<WasteBehaviour>(piece, w => { w.targetBinId = target; w.wasteId = id; w.trashPickClip = Sound("S053PICKUPTEASH"); w.trashDropClip = Sound("S057THROWINFOOD"); });
			}
			Add<WasteSetBehaviour>(waste, w => w.trashPourClip = Sound("S052TRASHPOUROUT"));
			Add<MiniGameRecycleBehaviour>(game, m => { m.recycleCamera = camera; m.completedStarClip = Sound("S011SPARKLESTAR"); m.dropSatrClip = Sound("S073ANSWERCORRECT"); });
		}
	}
}
