// Set-ups of the cross-promotion page ("Crosspromotion", behind the parent lock of the promo tile)
// and of the sticker book that opens at the end of a meal (prefabs "main/BookPrefab" and
// "main/BookRewardPrefab").
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class PromotionScenes
	{
		/// <summary>
		/// PromotionScene: the promoted game's tile (screenPromotionScript, with the image and text
		/// that the cross-promotion answer brought), whose tap opens its link, and the cross that
		/// returns to main.
		/// </summary>
		public static void CrossPromotion()
		{
			MainCamera(5f);
			Add<PromotionScene>(Obj("PromotionScene"));
			GameObject tile = Obj("PromotedGame", null, 0, 0.5f, 0);
			Button(tile, 6f, 4f);
			Add<Animation>(tile, a => a.playAutomatically = false);
			Clip(tile, "Show", 0.5f);
			Picture(Obj("PromotionalImage", tile, 0, 0, -0.1f), 6f, 4f, false).sharedMaterial = new Material("") { name = "PromotedGame" };
			Sprite(Obj("LoadingImage", tile, 0, 0, -0.2f), 1f, 1f, Anim("Spin", 4, 8));
			Add<tk2dTextMesh>(Obj("Text", tile, 0, -2.5f, -0.2f));
			Add<screenPromotionScript>(tile);
			GameObject cross = Obj("CrossButton", null, 5.5f, 4f, 0);
			Button(cross, 1f, 1f);
			Add<CrossButton>(cross);
		}

		/// <summary>
		/// The sticker book, seen through its own camera far from every scene: the book with its back
		/// button, two page areas, four rewards to choose from, the bin and the particles.
		/// </summary>
		public static void BookPrefabs()
		{
			Prefab("main/BookRewardPrefab", () =>
			{
				GameObject reward = Obj("BookReward");
				TouchSprite(reward, 1f, 1f, Anim("Stickers", 6)).playAnimOnStart = false;
				return reward;
			});
			Prefab("main/BookPrefab", () =>
			{
				GameObject root = Obj("Book", null, 500f, 500f, 0);
				Speaker(root);
				Add<Camera>(Obj("BookCamera", root, 0, 0, -10f), c => c.orthographicSize = 5f);
				GameObject book = Obj("GameObject", root, 0, 0.5f, 0);
				Picture(book, 10f, 7f);
				Button(Obj("backButton", book, 5.5f, 3.5f, -1f), 1f, 1f);
				Add<ParticleEmitter>(Obj("placedParticles", root, 0, 0, -1f), e => e.emit = false);
				Add<ParticleEmitter>(Obj("hitParticles", root, 0, 0, -1f), e => e.emit = false);
				foreach (string page in new[] { "area1", "area2" })
				{
					GameObject area = Obj(page, root, page == "area1" ? -2.5f : 2.5f, 0.5f, 0.5f);
					area.layer = 2;
					Add<BoxCollider>(area, b => b.size = new Vector3(4.5f, 6f, 1f));
				}
				GameObject console = Obj("console", root, 0, -4f, -1f);
				for (int i = 1; i <= 4; i++)
				{
					GameObject reward = Obj("reward" + i, console, -3f + 2f * (i - 1), 0);
					TouchSprite(reward, 1f, 1f, Anim("Stickers", 6)).playAnimOnStart = false;
					Speaker(reward, Sound("StickerPlaced"));
				}
				GameObject bin = Obj("trashbin", root, 4.5f, -3.5f, -1f);
				Sprite(bin, 1f, 1f, Anim("Bin", 2)).playAnimOnStart = false;
				Box(bin, 1f, 1f);
				Add<Animation>(root, a => a.playAutomatically = false);
				Clip(root, "BookAnimation", 1f, "0.5:onStarHit", "1:onStarsDone");
				Clip(root, "BookNormalAnimation", 0.5f, "0.5:onStarsDone");
				Clip(root, "BookOutAnimation", 0.5f, "0.5:closeBook");
				Add<BookBehaviour>(root, b => { b.pickup = Sound("StickerPickup"); b.drop = Sound("StickerDrop"); b.remove = Sound("StickerRemove"); });
				return root;
			});
		}
	}
}
