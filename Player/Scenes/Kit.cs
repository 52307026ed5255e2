// Helpers for the scene set-ups: objects, components with their field values, pictures, colliders,
// animation clips with events and position curves, sounds and prefabs.
using System;
using System.Globalization;
using UnityEngine;

namespace Player
{
	public static class Kit
	{
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>A script is always added; an engine component is reused when the object has one.</summary>
		public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
		{
			T c = go.GetComponent<T>();
			if (c == null || c is MonoBehaviour) c = go.AddComponent<T>();
			if (init != null) init(c);
			return c;
		}

		/// <summary>Something drawn, of that size.</summary>
		public static Renderer Picture(GameObject go, float width, float height, bool shown = true)
		{
			return Add<MeshRenderer>(go, r => { r.size = new Vector3(width, height, 0); r.enabled = shown; });
		}

		public static BoxCollider Box(GameObject go, float width, float height)
		{
			return Add<BoxCollider>(go, b => b.size = new Vector3(width, height, 1));
		}

		/// <summary>A picture with a collider that reports taps (UnityInputDetectorBehaviour).</summary>
		public static UnityInputDetectorBehaviour Button(GameObject go, float width, float height)
		{
			Picture(go, width, height);
			Box(go, width, height);
			return Add<UnityInputDetectorBehaviour>(go);
		}

		public static AudioClip Sound(string name, float seconds = 1f)
		{
			return Host.Sound(name, seconds);
		}

		/// <summary>A sound source whose volume follows the parents page's sound switch, or its music switch for "music".</summary>
		public static AudioSource Speaker(GameObject go, AudioClip clip = null, bool music = false)
		{
			AudioSource source = Add<AudioSource>(go, a => { a.clip = clip; a.playOnAwake = false; });
			Add<AudioVolumeControl>(go, v => v.isMusic = music);
			return source;
		}

		/// <summary>Adds a clip to the object's Animation; each event is "seconds:methodName".</summary>
		public static AnimationClip Clip(GameObject go, string name, float length, params string[] events)
		{
			AnimationClip clip = new AnimationClip { name = name, length = length };
			foreach (string e in events)
			{
				string[] parts = e.Split(':');
				clip.AddEvent(new AnimationEvent { time = float.Parse(parts[0], CultureInfo.InvariantCulture), functionName = parts[1] });
			}
			Add<Animation>(go).AddClip(clip, name);
			return clip;
		}

		/// <summary>Moves the object at the path ("" for the animated one) along an axis over the whole clip.</summary>
		public static AnimationClip Move(AnimationClip clip, string path, char axis, float from, float to)
		{
			clip.SetCurve(path, typeof(Transform), "localPosition." + axis, AnimationCurve.Linear(0, from, clip.length, to));
			return clip;
		}

		/// <summary>A picture with one clip, which its script starts (Animation.Play()).</summary>
		public static void PictureWithClip(GameObject go, float width, float height, string clip, float seconds)
		{
			Picture(go, width, height);
			Add<Animation>(go, a => a.playAutomatically = false);
			Clip(go, clip, seconds);
		}

		/// <summary>A sprite frame animation; at 0 frames a second it only shows the chosen frame.</summary>
		public static UVAnimation Anim(string name, int frames, float framerate = 0, int loopCycles = 0)
		{
			return new UVAnimation { name = name, frameCount = frames, framerate = framerate, loopCycles = loopCycles };
		}

		public static PackedSprite Sprite(GameObject go, float width, float height, params UVAnimation[] animations)
		{
			return Add<PackedSprite>(go, p => { p.width = width; p.height = height; p.animations = animations; p.playAnimOnStart = animations.Length > 0; });
		}

		/// <summary>A sprite hidden until a script shows it, that plays nothing by itself.</summary>
		public static PackedSprite HiddenSprite(GameObject go, float width, float height, params UVAnimation[] animations)
		{
			Picture(go, width, height, false);
			PackedSprite sprite = Sprite(go, width, height, animations);
			sprite.playAnimOnStart = false;
			return sprite;
		}

		/// <summary>What the sprite does when the animation has played.</summary>
		public static UVAnimation Then(UVAnimation animation, UVAnimation.ANIM_END_ACTION action)
		{
			animation.onAnimEnd = action;
			return animation;
		}

		/// <summary>A sprite with a collider that reports taps.</summary>
		public static PackedSprite TouchSprite(GameObject go, float width, float height, params UVAnimation[] animations)
		{
			PackedSprite sprite = Sprite(go, width, height, animations);
			Box(go, width, height);
			Add<UnityInputDetectorBehaviour>(go);
			return sprite;
		}

		/// <summary>The main camera of a scene, orthographic with that half height.</summary>
		public static Camera MainCamera(float size, float x = 0, float y = 0, string name = "Main Camera")
		{
			GameObject go = Obj(name, null, x, y, -10);
			go.tag = "MainCamera";
			Add<AudioListener>(go);
			return Add<Camera>(go, c => c.orthographicSize = size);
		}

		/// <summary>A mini-game's SoundBehavior: every sound it names, and the mini-game music.</summary>
		public static SoundBehavior KitchenSounds()
		{
			GameObject sounds = Obj("Sounds");
			Speaker(Obj("Music", sounds), null, true);
			Speaker(sounds);
			return Add<SoundBehavior>(sounds, s =>
			{
				s.backgroundMusic = Sound("M3MINIGAMEBACKGROUNDMUSIC", 60f);
				s.objectSounds = Array.ConvertAll(Enum.GetNames(typeof(SoundBehavior.SoundEnum)), n => Sound(n));
			});
		}

		/// <summary>The stars and sound of a finished step.</summary>
		public static CompletedEffectBehaviour Effect(GameObject parent = null)
		{
			GameObject effect = Obj("CompletedEffect", parent, 0, 0, -5);
			Add<ParticleEmitter>(effect);
			return Add<CompletedEffectBehaviour>(effect);
		}

		/// <summary>A shelf that slides in from below (y from "outY" to "inY") and out again.</summary>
		public static GameObject Shelf(GameObject parent, string name, float x, float inY, float outY, float z)
		{
			GameObject shelf = Obj(name, parent, x, outY, z);
			Picture(shelf, 16f, 3f);
			Add<Animation>(shelf, a => a.playAutomatically = false);
			Move(Clip(shelf, "ShelfAppears", 1f), "", 'y', outY, inY);
			Move(Clip(shelf, "ShelfDisappears", 1f), "", 'y', inY, outY);
			Add<ShelfBehaviour>(shelf);
			return shelf;
		}

		/// <summary>
		/// The panda's hand that holds out a tool ("handItem"): it waits off the screen, "dx" and "dy"
		/// from (x, y) (below it by default), comes to (x, y) when it appears and goes back; its
		/// shake lowers it by "shakeDip".
		/// </summary>
		public static PandaHandBehaviour PandaHand(GameObject parent, float x, float y, float z, float dx = 0, float dy = -12f, string name = "PandaHand", float shakeDip = 0)
		{
			GameObject hand = Obj(name, parent, x + dx, y + dy, z);
			Picture(hand, 2f, 3f);
			Obj("handItem", hand, 0, 1f, -0.2f);
			Add<Animation>(hand, a => a.playAutomatically = false);
			Move(Move(Clip(hand, "PandaHandAppears", 0.5f), "", 'y', y + dy, y), "", 'x', x + dx, x);
			Move(Move(Clip(hand, "PandaHandDisappears", 0.5f), "", 'y', y, y + dy), "", 'x', x, x + dx);
			AnimationClip shake = Clip(hand, "PandaHandShakes", 0.5f);
			if (shakeDip != 0) Move(shake, "", 'y', y, y - shakeDip);
			return Add<PandaHandBehaviour>(hand);
		}

		/// <summary>
		/// A picture that is wiped away: an opaque 16 x 16 cover under the property "cover", its mask
		/// ("_MaskTex") and the 8 x 8 brush that clears it ("_MaskPeelingTex"), blank placeholders.
		/// </summary>
		public static void WipedPicture(GameObject go, float width, float height, string cover)
		{
			Material material = new Material("") { name = go.name };
			material.SetTexture(cover, Filled(16, 16, Color.white));
			material.SetTexture("_MaskTex", Filled(16, 16, Color.black));
			material.SetTexture("_MaskPeelingTex", Filled(8, 8, Color.blue));
			Picture(go, width, height).sharedMaterial = material;
		}

		/// <summary>
		/// The top of an onion (cut off by a tap) and its three cut lines (lineId 0, 1, 2, set by
		/// "lineId"), each with its sparkle, for either of the game's two sets of onion scripts.
		/// </summary>
		public static void OnionCuts<TUpper, TLine, TShine>(GameObject onion, Action<TLine, int> lineId) where TUpper : Component where TLine : Component where TShine : Component
		{
			GameObject upper = Obj("OnionUpper", onion, 0, 2f, -0.2f);
			TouchSprite(upper, 2f, 1f, Anim("Cut", 1)).playAnimOnStart = false;
			Picture(Obj("CutLine", upper, 0, -0.4f, -0.1f), 2f, 0.1f);
			Shine<TShine>(upper);
			Add<TUpper>(upper);
			for (int i = 0; i < 3; i++)
			{
				int id = i;
				GameObject line = Obj("OnionCutLine" + i, onion, -1f + i, 0, -0.3f);
				TouchSprite(line, 0.4f, 3f, Anim("Blink", 2, 4, -1));
				Picture(Obj("CutSolidLine", line), 0.1f, 3f);
				Shine<TShine>(line);
				Add<TLine>(line, l => lineId(l, id));
			}
		}

		/// <summary>The sparkle along a cut, hidden until the cut is made.</summary>
		private static void Shine<T>(GameObject cut) where T : Component
		{
			GameObject shine = Obj("Shine", cut, 0, 0, -0.05f);
			Sprite(shine, 0.5f, 0.5f, Anim("Shine", 3, 10));
			Add<T>(shine);
		}

		/// <summary>A knife that is tapped to cut and plays its clip, under the parent at (x, y).</summary>
		public static GameObject Knife(GameObject parent, string name, float x, float y)
		{
			GameObject knife = Obj(name, parent, x, y, -2f);
			Button(knife, 1f, 3f);
			Add<Animation>(knife, a => a.playAutomatically = false);
			Clip(knife, "Chop", 0.2f);
			return knife;
		}

		/// <summary>
		/// The oil bottle in the panda's hand: its pour (animation 0) goes on to its default
		/// animation 1, which puts it away; "drop" is the oil drop it lets fall.
		/// </summary>
		public static GameObject OilBottle(PandaHandBehaviour hand, out GameObject drop)
		{
			GameObject bottle = Obj("OilBottle", hand.gameObject, 0, 2f, -0.2f);
			TouchSprite(bottle, 1f, 3f, Then(Anim("Pour", 4, 8), UVAnimation.ANIM_END_ACTION.Play_Default_Anim), Anim("PutAway", 8, 8)).playAnimOnStart = false;
			bottle.GetComponent<PackedSprite>().defaultAnim = 1;
			Obj("OilBottleCap", bottle, 0, 1.5f);
			drop = PicturePrefab("MiniGames/OilDrop", 0.3f, 0.3f);
			return bottle;
		}

		/// <summary>The smoke over a wok or pan, and its puff, at depth "z" above it: each emits when its script says.</summary>
		public static void WokSmokes(GameObject parent, float z)
		{
			Add<WokSmokeBehaviour>(Add<ParticleEmitter>(Obj("WokSmoke", parent, 0, 0, z), e => e.emit = false).gameObject);
			Add<WokSmokePoofBehaviour>(Add<ParticleEmitter>(Obj("WokSmokePoof", parent, 0, 0, z), e => e.emit = false).gameObject);
		}

		/// <summary>The oil bubble on a piece of frying food, which plays one of its animations at random.</summary>
		public static void OilBubble(GameObject food, params UVAnimation[] animations)
		{
			GameObject bubble = Obj("OilBubble", food, 0, 0, -0.1f);
			Sprite(bubble, 0.3f, 0.3f, animations).playAnimOnStart = false;
			Add<OilBubbleBehaviour>(bubble);
		}

		/// <summary>A texture of that size filled with one colour.</summary>
		public static Texture2D Filled(int width, int height, Color color)
		{
			Texture2D texture = new Texture2D(width, height);
			for (int x = 0; x < width; x++)
			{
				for (int y = 0; y < height; y++) texture.SetPixel(x, y, color);
			}
			return texture;
		}

		/// <summary>A prefab that Resources.Load finds under the path.</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			return Host.BuildAsset(path, build);
		}

		/// <summary>A prefab of a particle effect, named as the last part of its path.</summary>
		public static GameObject ParticlePrefab(string path)
		{
			return Prefab(path, () => { GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1)); Add<ParticleEmitter>(go); return go; });
		}

		/// <summary>A prefab of a picture of that size, named as the last part of its path.</summary>
		public static GameObject PicturePrefab(string path, float width, float height)
		{
			return Prefab(path, () => { GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1)); Picture(go, width, height); return go; });
		}
	}
}
