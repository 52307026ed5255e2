// Set-up of the eating scene ("miniGame15Eating"), where every cooking mini-game ends: the guest
// who ordered (prefab "Main/Eating/Animals/Eating_ANIMAL") and its food or drink (prefabs under
// "Main/Eating/FoodAndDrink/"), the table, the salt and pepper shakers, the effects and the two
// atlas loaders.
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class EatingScene
	{
		public static void Build()
		{
			MainCamera(10f);
			KitchenSounds();
			// All prefabs are registered before the scene objects, so any guest with any dish can
			// be served.
			Prefabs();
			PromotionScenes.BookPrefabs();

			GameObject table = Obj("Table", null, 0, -7f, 1f);
			Picture(table, 26.6f, 6f);
			Box(table, 26.6f, 6f);
			Add<ParticleEmitter>(Obj("EatingFoodSmoke", null, -5f, -2f, -1f), e => e.emit = false);
			GameObject chewing = Obj("ChewingEffect");
			Add<ParticleEmitter>(chewing, e => e.emit = false);
			Add<ParticleAnimator>(chewing);
			Add<EatingChewingEffectBehaviour>(chewing);
			GameObject confetti = Obj("Confetti", null, 0, 8f, -2f);
			Add<ParticleEmitter>(Obj("ConfettiLeft", confetti, -5f, 0), e => e.emit = false);
			Add<ParticleEmitter>(Obj("ConfettiRight", confetti, 5f, 0), e => e.emit = false);
			Add<EatingConfettiBehaviour>(confetti);

			Shaker("Salt", 1, 5f);
			Shaker("Pepper", 2, 7f);

			// The material list is an empty array rather than null, so there is nothing to load at
			// start.
			Add<TextureLoader>(Obj("TextureLoader"), t => t.materialsToLoadAtStart = new Material[0]);
			GameObject atlas = Obj("EatingTableCollection");
			tk2dSpriteCollectionData collection = Add<tk2dSpriteCollectionData>(atlas, c =>
			{
				c.spriteCollectionName = "EatingTable";
				c.materials = new[] { new Material("") { name = "EatingTable" } };
			});
			// The table draws with the collection's only material, the same one the tk2d loader is
			// given to load.
			table.GetComponent<Renderer>().sharedMaterial = collection.materials[0];
			Add<tk2dTextureLoader>(Obj("tk2dTextureLoader"), l =>
			{
				l.collectionsToLoad = new System.Collections.Generic.List<tk2dSpriteCollectionData> { collection };
				// The permanent and readable lists are empty lists rather than null.
				l.permanentCollections = new System.Collections.Generic.List<tk2dSpriteCollectionData>();
				l.readableCollections = new System.Collections.Generic.List<tk2dSpriteCollectionData>();
			});

			GameObject plate = Prefab("Main/Eating/Plate", () => { GameObject p = Obj("EatingPlate", null, -5f, -3.8f, 0.5f); Picture(p, 4f, 0.6f); return p; });
			GameObject glass = Prefab("Main/Eating/Glass", () => { GameObject g = Obj("EatingGlass", null, -5f, -3f, 0.5f); Picture(g, 2f, 2.5f); return g; });
			Add<EatingManager>(Obj("EatingManager"), m => { m.plate = plate; m.glass = glass; });
		}

		/// <summary>A shaker that falls onto the table and shakes its particles when moved fast.</summary>
		private static void Shaker(string name, int id, float x)
		{
			GameObject shaker = Obj(name, null, x, -3f, 0);
			Button(shaker, 0.8f, 1.5f);
			Add<Rigidbody>(shaker, r => r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ);
			Add<ParticleEmitter>(Obj(name + "Grains", shaker, 0, 0.8f), e => e.emit = false);
			Add<EatingShakerBehaviour>(shaker, s => s.shakerId = id);
		}

		/// <summary>Every animal and every food or drink, so that any pair can be served.</summary>
		private static void Prefabs()
		{
			// Sound clips are matched by the end of the enum name: for an animal X, the entry
			// ending in XEATING, XHAPPY or XHUNGRY. If none matches, Array.Find returns null and
			// that null is passed to Sound.
			string[] sounds = Enum.GetNames(typeof(SoundBehavior.SoundEnum));
			foreach (string animal in Enum.GetNames(typeof(MiniGameAnimalType)))
			{
				// The upper-cased name is computed once per animal, outside the factory that runs
				// whenever the prefab is built.
				string upper = animal.ToUpperInvariant();
				Prefab("Main/Eating/Animals/Eating_" + animal, () =>
				{
					GameObject go = Obj("Eating_" + animal, null, 0, 3f, 2f);
					// Each build gets its own material, named after the animal, which the animal
					// behaviour keeps as animalMaterial.
					Material material = new Material("") { name = "Eating_" + animal };
					Picture(go, 8f, 8f).sharedMaterial = material;
					Speaker(go);
					GameObject mouth = Obj("Mouth", go, 0, -1.5f, -0.2f);
					Sprite(mouth, 2f, 1f, Anim("Chew", 2, 8, -1), Anim("Smile", 1), Anim("Open", 1)).playAnimOnStart = false;
					GameObject eyes = Obj("Eyes", go, 0, 1f, -0.2f);
					Sprite(eyes, 3f, 1f, Anim("Blink", 3, 10), Anim("Happy", 1)).playAnimOnStart = false;
					Obj("Chewing_Position", go, 0, -1.5f);
					Add<EatingAnimalBehaviour>(go, a =>
					{
						a.mouth = mouth;
						a.eyes = eyes;
						a.animalMaterial = material;
						a.eating = Sound(Array.Find(sounds, s => s.EndsWith(upper + "EATING")));
						a.happy = Sound(Array.Find(sounds, s => s.EndsWith(upper + "HAPPY")));
						a.hungry = Sound(Array.Find(sounds, s => s.EndsWith(upper + "HUNGRY")));
					});
					return go;
				});
			}
			foreach (string food in new[] { "Eating_Soup", "Eating_Egg", "Eating_Toast", "Drinking_Berry", "Drinking_Kiwi", "Drinking_Strawberry" })
			{
				Prefab("Main/Eating/FoodAndDrink/" + food, () =>
				{
					GameObject go = Obj(food, null, -5f, -2.5f, 0);
					TouchSprite(go, 2f, 1.5f, Anim("Food", 1)).playAnimOnStart = false;
					// The child is named after the text following the underscore: "Eating_Soup"
					// gives "Soup" and "Drinking_Berry" gives "Berry".
					Sprite(Obj(food.Substring(food.IndexOf('_') + 1), go, 0, 0, -0.1f), 1.5f, 1f, Anim("Sip", 3, 8)).playAnimOnStart = false;
					// Rotation and z are frozen but gravity stays on, so the dish falls straight
					// onto the table's collider.
					Add<Rigidbody>(go, r => r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ);
					Add<EatingPlateBehaviour>(go);
					return go;
				});
			}
		}
	}
}
