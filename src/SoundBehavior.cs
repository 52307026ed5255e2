/*
 * Central audio player: Start builds a lookup from SoundEnum to clips. Effects play on this
 * object's AudioSource, while looping background music runs on the first child's AudioSource.
 * Other behaviours find it with FindObjectOfType and call the play methods with an enum value. A
 * clip missing from the lookup is logged and comes back null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundBehavior : MonoBehaviour {

	public enum SoundEnum{
		S001PANDAPAWHANDINTOOL,
		S002PICKUPTOOLFROMPANDAPAW,
		S002SPREADINGSAUCE,
		S003WOODSLIDEIN,
		S004PICKUPINGREDIENTS,
		S005PLACEINGREDIENTS,
		S006BLINKINGSOUNDOFOVEN,
		S006TURNONOVEN,
		S007OVENBAKINGON,
		S008CLICKINGSOUND,
		S008OVENDING,
		S009PEELAPPLE,
		S010ANSWERRIGHT,
		S010CUTAPPLE,
		S011CHOPCARROT,
		S011SPARKLESTAR,
		S012CHOPMUSHROOM,
		S013IRONPUTON,
		S014ADDOIL,
		S015ADDINFRYINGPAN,
		S016FRYFOOD,
		S017ADDSAUCE,
		S018PEELCORN,
		S019CORNDROP,
		S020SOUPPOT,
		S021ADDINSOUP,
		S022OPENTRASHBINDUCK,
		S022STIRSOUP,
		S022TRASHBINOPENMOUTH,
		S023POURLIQUID,
		S024ADDFRUITINMILK,
		S024DUCKBURB,
		S024FROGBURB,
		S025CLOSEMIXERLID,
		S026STARTMIXING,
		S027ENDMIXING,
		S027STARTMIXING,
		S028PLATEINBASIN,
		S029RUBPLATE,
		S030WATERTAPON,
		S031WATERSPLASH,
		S032WATERTAPOFF,
		S033STIREGG,
		S034EGGINFRYINGPAN,
		S035EGGSWITHSMOKE,
		S035FRYEGG,
		S036BREADINTOASTER,
		S037PUSHBUTTON,
		S038BUTTONJUMPBACK,
		S038PICKUPGARBAGE,
		S039BUTTONON,
		S040ENDSCENECHEER,
		S041FINISHJUMP,
		S042PLATEONTABLE,
		S043CUTORANGE,
		S044ORANGONJUICER,
		S045SQUEEZEORANGE,
		S046GINGERCOOKIEINBOX,
		S047COOKIESLIDEOUT,
		S048MOPPINGTABLE,
		S049TABLECLOTH,
		S050TABLEUTENSIL,
		S051TABLECHOPSTICKS,
		S052TRASHPOUROUT,
		S053PICKUPTEASH,
		S054THROWINPLASTICS,
		S055THROWINGLASS,
		S056THROWINPAPER,
		S057THROWINFOOD,
		S058BUTTERMELTING,
		S059WATERRUNNING,
		S061CARRUNNING,
		S062CARSTOP,
		S062DOOROPEN,
		S063CLICKONANIMALS,
		S064PLATEONDIRTYPLATESTAND,
		S065LANTERNON,
		S066CANDELON,
		S067MOUSERUNOUT,
		S068MOUSEEATINGCHEESE,
		S069PEPPER,
		S070SALT,
		S071FOODFALL,
		S072WARNING,
		S073ANSWERCORRECT,
		S074PUSHDOWNBUTTON,
		S078LOADINGCURTAINSOUND,
		S101BEAREATING,
		S102BEARHAPPY,
		S103BEARHUNGRY,
		S104CATEATING,
		S105CATHAPPY,
		S106CATHUNGRY,
		S107COWEATING,
		S108COWHAPPY,
		S109COWHUNGRY,
		S110ELEPHANTEATING,
		S111ELEPHANTHAPPY,
		S112ELEPHANTHUNGRY,
		S113HIPPOEATING,
		S114HIPPOHAPPY,
		S115HIPPOHUNGRY,
		S116MONKEYEATING,
		S117MONKEYHAPPY,
		S118MONKEYHUNGRY,
		S119RACCOONEATING,
		S120RACCOONHAPPY,
		S121RACCOONHUNGRY,
		S122SHEEPEATING,
		S123SHEEPHAPPY,
		S124SHEEPHUNGRY,
		M1CHINESEDISHBACKGROUNDMUSIC,
		M2MAINBUILDINGBACKGROUNDMUSIC,
		M3MINIGAMEBACKGROUNDMUSIC,
		M4STARTSCREENMUSIC
	};
	private const string SoundsDir = "Sounds/";
	private AudioSource backgroundAudioSource;
	public AudioClip backgroundMusic;
	/// <summary>
	/// Each clip's name must match a SoundEnum member, ignoring case, or Start throws while parsing
	/// it; two clips mapping to the same member also throw on Add.
	/// </summary>
	public AudioClip[] objectSounds;
	private Dictionary<SoundEnum,AudioClip> soundDictionary = new Dictionary<SoundEnum,AudioClip>();
	
	// Use this for initialization
	void Start () {
		initSoundDictionary();
		// The first child must carry the background AudioSource, which keeps effects on this
		// object from replacing the music.
		backgroundAudioSource = transform.GetChild(0).gameObject.GetComponent<AudioSource>();
		if(backgroundMusic != null){
			backgroundAudioSource.clip = backgroundMusic;
			backgroundAudioSource.loop = true;
			backgroundAudioSource.Play();
		}else{
			Debug.Log("!<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<< MISSING BACKGROUND MUSIC PLEASE ATTACH >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>!");
		}
	}

	private void initSoundDictionary(){
		foreach(AudioClip clip in objectSounds){
			SoundEnum soundName = (SoundEnum) System.Enum.Parse(typeof(SoundEnum),clip.name,true);
			soundDictionary.Add(soundName,clip);
		}
	}
	private AudioClip getSoundFromDictionary(SoundEnum soundName){
		AudioClip sound;
		// TryGetValue leaves sound null when the key is absent, which the check below reports.
		soundDictionary.TryGetValue (soundName,out sound);
		if(sound == null){
			Debug.Log("missing sound: "+soundName);
		}
		return sound;
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Accepts only the main building and start screen tracks; any other value is logged and the
	/// current music keeps playing.
	/// </summary>
	public void switchBackgroundAudio(SoundEnum sound){
		// still for main scene music
		if(sound == SoundEnum.M2MAINBUILDINGBACKGROUNDMUSIC||sound == SoundEnum.M4STARTSCREENMUSIC){
			backgroundAudioSource.clip = getSoundFromDictionary(sound);
			backgroundAudioSource.loop = true;
			backgroundAudioSource.Play();
		}else{
			Debug.Log("This is NOT main scene music - DO NOT PASS");
		}
	}

	public void playClipByType(SoundEnum sound){
		// Play replaces whatever clip this source was playing, so a new effect cuts off the
		// previous one; loop is reset in case playLoopingSound set it.
		audio.loop = false;
		AudioClip clip = getSoundFromDictionary(sound);
		if(clip){
			audio.clip = clip;
			audio.Play();
		}
	}

	public void playOneShotByType(SoundEnum sound){
		audio.loop = false;
		AudioClip clip = getSoundFromDictionary(sound);
		// PlayOneShot layers the clip over what this source is playing instead of replacing it.
		audio.PlayOneShot(clip);
	}

	public void playLoopingSound(SoundEnum sound){
		// Sets the source's main clip, so stopClip or pauseClip ends the loop.
		audio.clip = getSoundFromDictionary(sound) ;
		audio.loop = true;
		audio.Play();
	}

	public void pauseClip(){
		audio.Pause();
	}

	public void stopClip(){
		audio.Stop();
	}

	/// <summary>
	/// Reports only the effect source, not the background music; TomatoSauceBehaviour uses it to
	/// avoid restarting the spreading sound.
	/// </summary>
	public bool isAudioPlaying(){
		return audio.isPlaying;
	}
}
