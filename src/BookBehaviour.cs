/*
 * A sticker book opened by showBook, which stores the mode in a static flag and then instantiates
 * the prefab. In add mode the player drags one of four randomly framed rewards from the console
 * onto one of two page areas, and the drop is saved. Otherwise, stickers already placed can be
 * moved around or dragged into a trash bin. The static stickers list keeps placements between
 * openings, while data2sticker maps each saved entry to its object in the current book. Exit
 * begins when the back button sets placedParticles to null, which Update turns into
 * "BookOutAnimation".
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Sticker data.
/// </summary>
public class StickerData
{
	/// <summary>
	/// Saved world position of a placed sticker and the sprite frame it shows.
	/// </summary>
	public float x;
	public float y;
	public float z;
	public int frame;
}

public class BookBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Static so showBook can set it before the new instance's Start reads it.
	/// </summary>
	private static bool addMode = true;

	/// <summary>
	/// Instantiates the book prefab.
	/// </summary>
	public static void showBook(bool forAdding)
	{
		addMode=forAdding;
			Debug.Log("showBook");
			GameObject.Instantiate(Resources.Load("main/BookPrefab"));
	}

	Transform[] rewards;
	Transform trashBin;
	Transform draggingReward;
	Vector3 dragOrigPosition;
	Vector3 dragOffset;
	BoxCollider area1;
	BoxCollider area2;
	/// <summary>
	/// The input camera in use before the book opened; OnDestroy hands input back to it.
	/// </summary>
	Camera prevCam;
	Camera camera;
	ParticleEmitter placedParticles;
	/// <summary>
	/// Negative means the exit animation has not started; Update sets it once, so the out animation
	/// cannot restart.
	/// </summary>
	float countdownStart;
	float outDelay;
	Transform book;
	UnityInputDetectorBehaviour backButton;

	/// <summary>
	/// Kept static so placed stickers stay across book openings.
	/// </summary>
	public static List<StickerData> stickers = new List<StickerData>();
	Transform console;

	/// <summary>
	/// True from Start until OnDestroy; isPresent exposes it.
	/// </summary>
	private static bool present = false;

	private bool rewardIsDragged;


	public static bool isPresent()
	{
		return present;
	}
	// Use this for initialization
	void Start () {
		present = true;
		this.data2sticker = new Dictionary<StickerData, Transform>();
		outDelay = 2f;
		countdownStart = -1f;
		
		book = this.transform.FindChild("GameObject");
		
		prevCam = UnityInputDetectorBehaviour.getCamera();
		camera = GetComponentInChildren<Camera>();
		// Touch input goes through the book's own camera while the book is open.
		UnityInputDetectorBehaviour.setCamera(camera);

		
		placedParticles = this.transform.FindChild("placedParticles").GetComponent<ParticleEmitter>();
		
		console = this.transform.FindChild("console");
		area1 = this.transform.FindChild("area1").GetComponent<BoxCollider>();	
		area2 = this.transform.FindChild("area2").GetComponent<BoxCollider>();	
		
		rewards = new Transform[4];
		
		rewards[0] = console.FindChild("reward1");
		rewards[1] = console.FindChild("reward2");
		rewards[2] = console.FindChild("reward3");
		rewards[3] = console.FindChild("reward4");
		
		
		PackedSprite ps;
		List<int> randomSpriteOrder = new List<int>();
		ps = rewards[0].GetComponent<PackedSprite>();
		ps.PlayAnim(0);
		ps.StopAnim();
		// Builds the frame indices 0, 1, …, frameCount - 1, with the frame count read from the
		// first reward's first animation only.
		while(randomSpriteOrder.Count != ps.GetCurAnim().GetFrameCount())
		{
			randomSpriteOrder.Add(randomSpriteOrder.Count);
		}
		
		foreach(Transform reward in rewards)
		{
			reward.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
			ps = reward.GetComponent<PackedSprite>();
			ps.PlayAnim(0);
			ps.StopAnim();
			int frame = Mathf2.BetterRandomInt(0,randomSpriteOrder.Count-1);
			ps.SetCurFrame(randomSpriteOrder[frame]);
			// Removing the chosen entry keeps the four rewards on different frames.
			randomSpriteOrder.RemoveAt(frame);
		}


		backButton= book.FindChild("backButton").GetComponent<UnityInputDetectorBehaviour>();

		if(addMode){
			this.animation.Play("BookAnimation");
			backButton.addExternalListener(this.gameObject);
		}
		else{			
			this.animation.Play("BookNormalAnimation");
			// Outside add mode the console and its rewards are removed; the back button listens in
			// both modes.
			Destroy(console.gameObject);
			backButton.addExternalListener(this.gameObject);
		}		
		
		trashBin = this.transform.FindChild("trashbin");
		if(addMode){
			// In add mode the trash bin stays hidden, so a reward can only be placed or returned.
			toggleTrashbin(false);
		}
		
		ParticleEmitter pe = GetComponentInChildren<ParticleEmitter>();
		// Stops whichever emitter GetComponentInChildren finds first, so no particles show at
		// open.
		pe.emit = false;
		pe.ClearParticles();
		
		
		//hide layer 8 from all other cameras
		Camera[] cameras = (Camera[])FindObjectsOfType(typeof(Camera));
		foreach(Camera c in cameras)
		{
			if(c != camera)
				c.cullingMask &= ~(1<<8);
		}
		
		//permanently drop old back button.
		AllBackButtonBehaviour bb = FindObjectOfType(typeof(AllBackButtonBehaviour)) as AllBackButtonBehaviour;
		if(bb != null)
		{
			// Removes the mini-game's back button (the "backbutton" scene's) so its polling cannot
			// load a scene under the book.
			Destroy(bb.gameObject);
		}
	}

	/// <summary>
	/// Frame 1 of animation 0 shows the open bin, and frame 0 the closed one.
	/// </summary>
	private void setOpenTrashBin(bool open)
	{
		PackedSprite ps = trashBin.gameObject.GetComponent<PackedSprite>();
		if(open)
			ps.PlayAnim(0,1);
		else
			ps.PlayAnim(0,0);
	}

	private void toggleTrashbin(bool on)
	{
		trashBin.renderer.enabled = on;
		trashBin.collider.enabled = on;
	}

	private void onStarHit()
	{
		ParticleEmitter particles = this.transform.FindChild("hitParticles").GetComponent<ParticleEmitter>();
		particles.emit = true;
		particles.Emit();
	}

	private void onStarsDone()
	{
		// Saved stickers are spawned only here, so none appear before this runs.
		toggleStickers(true);
	}
	
	void Update () {


		//drag
		if(draggingReward != null)
		{
			Vector3 v = camera.ScreenToWorldPoint(Input.mousePosition + dragOffset);
			Vector3 current = draggingReward.position;
			// The dragged object keeps its z and follows the pointer shifted by dragOffset, so it
			// does not jump to centre under the finger.
			current.x = v.x;
			current.y = v.y;
			draggingReward.position = current;
		}


		
		
		//exit
		if(placedParticles == null && countdownStart < 0)
		{
			countdownStart = Time.time;
			this.animation.Play("BookOutAnimation");
		}
	}

	private void closeBook()
	{
		Destroy(gameObject);
	}

	int sort(Transform a, Transform b)
	{
		if(a.position.z > b.position.z) 
		{
			return -1;
		}else if(a.position.z == b.position.z){
			return 0;
		}else{
			return 1;
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch touch)
	{
		// Touches during a drag are ignored, so only one sticker moves at a time.
		if(draggingReward == null){
			if(touch.source == backButton)
			{

				// Nulling the particles here is the exit signal that Update reads.
				placedParticles = null;
				return;
			}
			
			
			touch.source.transform.parent = null;
			List<Transform> placedStickers = new List<Transform>(this.data2sticker.Values);

			// Placed stickers are restacked in a fixed order and the picked one goes after them.
			// With three placed, they get z values of -2, -2.001 and -2.002, and the dragged one
			// gets -2.003.
			for(int i = 0; i<placedStickers.Count; i++)
			{
				Transform trans = placedStickers[i];
				trans.parent = book;
				Vector3 v = trans.position;
				v.z = -2f - i*0.001f;
                Debug.Log("moving to " + v.z);
				trans.position = v;
			}
			
			Vector3 pos = touch.source.transform.position;
			pos.z = -2f - (placedStickers.Count)*0.001f;
			touch.source.transform.position = pos;
			
			
			draggingReward = touch.source.transform;
			
			// Picking up a placed sticker deletes its saved entry, and the drop saves a new one,
			// so each sticker has only one entry at a time.
			if(!addMode){
				toggleTrashbin(true);
				removeSticker(draggingReward);
			}
			setOpenTrashBin(true);
			
			dragOrigPosition = draggingReward.position;
			Vector3 screenPos = camera.WorldToScreenPoint(draggingReward.position);
			// The screen-space gap between the object's centre and the pointer, used both for
			// dragging and for the drop ray.
			dragOffset = screenPos - Input.mousePosition;
            audio.PlayOneShot(pickup);
        }
	} 


	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch)
	{
		Debug.Log("draggingReward "+ draggingReward);
		if(draggingReward == null)
		{
			return;
		}
		
		
		Ray ray = camera.ScreenPointToRay(Input.mousePosition + dragOffset);
		Debug.DrawRay(ray.origin, ray.direction, Color.green, 10);
		RaycastHit hit = new RaycastHit();
		// Landing in either page area accepts the drop; both bodies are empty, so control falls
		// through to saving.
		if(area1.Raycast(ray, out hit, float.MaxValue))
		{
		}else if(area2.Raycast(ray, out hit, float.MaxValue))
		{
		}else{
					// 	restore pos
					draggingReward.position = dragOrigPosition;
					
					// A reward dropped off the pages goes back to the console unsaved.
					if(addMode)
					{
                        audio.PlayOneShot(drop);
                        Debug.Log("addmode restore");
						draggingReward.parent = console;
						draggingReward = null;
						return;
					}
					else {
						// A sticker released over the bin is destroyed; its entry was already
						// removed at pickup.
						if(trashBin.GetComponent<BoxCollider>().Raycast(ray,out hit, float.MaxValue)){
                            audio.PlayOneShot(remove);
                            Debug.Log("trash");
							Destroy(draggingReward.gameObject);
							draggingReward = null;
							
							setOpenTrashBin(false);
							return;
						}
					}
		}
// Reached on an accepted drop. It is also reached in browse mode when the sticker lands off the
// pages and off the bin; it has then been moved back to its pickup position and is saved there
// again.
audio.PlayOneShot(drop);
		setOpenTrashBin(false);
		if(addMode)
			toggleTrashbin(false);
		
		//place particles
		if(addMode)
		{
			Vector3 source = draggingReward.position;
			source.z = book.position.z - 0.01f;
			placedParticles.transform.position = source;
			placedParticles.emit = true;
			placedParticles.Emit();
			draggingReward.audio.Play();
			// Unhooking every reward stops any further pickup, so each add session places one
			// reward.
			foreach(Transform reward in rewards)
			{
				reward.GetComponent<UnityInputDetectorBehaviour>().removeExternalListener(this.gameObject);
			}
		}
		saveSticker(draggingReward);
		draggingReward = null;



		Debug.Log("save sticker");
	}


	private void saveSticker(Transform sticker)
	{
		StickerData sd = new StickerData();
		sd.x = sticker.position.x;
		sd.y = sticker.position.y;
		sd.z = sticker.position.z;
		// Stores the frame the sprite's animation is on now, which toggleStickers later restores
		// with SetCurFrame.
		sd.frame = sticker.GetComponent<PackedSprite>().GetCurAnim().GetCurPosition();
		sticker.parent = book;
        // The key is the new entry object itself, so two stickers at equal positions still get
        // separate entries.
        data2sticker[sd]=sticker;
		stickers.Add(sd);
	}
	
	
	private void removeSticker(Transform sticker)
	{
		//search for it
		StickerData toBeRemoved = null;
		// A linear search by object, since the dictionary is keyed by data.
		foreach(KeyValuePair<StickerData,Transform> pair in data2sticker)
		{
			if(pair.Value == sticker)
			{
				toBeRemoved = pair.Key;
				break;
			}
		}
		
		
		data2sticker.Remove(toBeRemoved);
		stickers.Remove(toBeRemoved);
	}
	
	
	//transform in book
	private Dictionary<StickerData, Transform> data2sticker;
	
	private void toggleStickers(bool on)
	{
		if(!on)
		{
			foreach(KeyValuePair<StickerData,Transform> pair in data2sticker)
			{
				Transform sticker = pair.Value;
				sticker.GetComponent<UnityInputDetectorBehaviour>().removeExternalListener(this.gameObject);
				Destroy(sticker.gameObject);
			}
			data2sticker.Clear();
		}else
		{
			foreach(StickerData data in BookBehaviour.stickers)
			{
				GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("main/BookRewardPrefab"));
				Vector3 pos = new Vector3(data.x,data.y,data.z);
				PackedSprite ps = go.GetComponent<PackedSprite>();
				ps.PlayAnim(0);
                ps.StopAnim();
				ps.SetCurFrame(data.frame);
				
				
				// The saved z is replaced, so restored stickers sit 0.01 in front of the page.
				pos.z = book.position.z - 0.01f;
				go.transform.position = pos;
				data2sticker[data] = go.transform;
				if(!addMode)
				{
					// Restored stickers report touches only outside add mode; that is what lets
					// them be dragged or trashed.
					go.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);
					
				}
				go.transform.parent = book;
			}
		}
	}


	public AudioClip pickup;
	public AudioClip drop;
	public AudioClip remove;

	void OnDestroy()
	{
		// Hands the input camera back, then in add mode loads "main" through the loading scene.
		present=false;
		UnityInputDetectorBehaviour.setCamera(prevCam);
		//in addmode, go to main menu when book is closed.
		if(addMode)
		{
			LoadingScreenBehaviour.nextScene = "main";
			Application.LoadLevelAdditive("loading");
		}

	}
}
