/*
 * Runs the mixer as a per-frame state machine in LateUpdate. turnOn starts it from TurnedOn once
 * the mixer is full and its lock is closed. LateUpdate then steps through three mixing stages,
 * AlmostDone and Done, each gated by the seconds elapsed since mixingStartedTime. Child components
 * drive the fruit, lock, yogurt, splat and stream visuals, while the scene's SoundBehavior plays
 * the mixing loop. turnOff can pause only the last two timed stages; an earlier request is kept in
 * hasToBePaused and applied when those stages begin.
 */
using UnityEngine;

public class MixerBehaviour : MonoBehaviour {
	enum MixerState {
		TurnedOff = 0,
		TurnedOn = 1,
		MixingStage0 = 2,	// yogurt mixing stage 0
		MixingStage1 = 3,	// yogurt mixing stage 1
		MixingStage2 = 4,	// yogurt mixing stage 2
		AlmostDone = 5,		// 2 seconds before done
		Done = 6,
		Paused = 7
	}

	private SoundBehavior soundBehavior;
	private MixerState state;
	private Transform mixerEntrance;
	private Transform mixerYogurtBottlePoint;
	private MixerFruitsBehaviour mixerFruits;
	private MixerLockBehaviour mixerLock;
	private MixerYogurtBehaviour mixerYogurt;
	private MixerSplatsBehaviour mixerSplats;
	private YogurtStreamBehaviour yogurtStream;
	/// <summary>
	/// Set by the first assertMixingTime call; from then on that method replays the mixing clip
	/// whenever nothing is playing, so the sound loops while stages are timed.
	/// </summary>
	bool startMixing = false;
	bool isFull = false;
	bool hasYogurt = false;
	bool isStarted = false;
	bool isMixingFinished = false;
	bool isPlayed = false;
	YogurtFruitBehaviour.YogurtFruitType fruitType;
	// pause
	float mixingStartedTime;
	/// <summary>
	/// Time.time at the moment of pausing. Unpausing adds the gap to mixingStartedTime: started at
	/// 10, paused at 14 and resumed at 20 gives 16, so elapsed time reads 4 again.
	/// </summary>
	float pauseTime;
	bool hasToBePaused = false;
	MixerState pausedState;

	// Use this for initialization
	void Start () {
		soundBehavior = FindObjectOfType(typeof(SoundBehavior)) as SoundBehavior;
		mixerEntrance = transform.FindChild("MixerEntrance");
		mixerYogurtBottlePoint = transform.FindChild("MixerYogurtBottlePoint");
		mixerFruits = GetComponentInChildren<MixerFruitsBehaviour>();
		mixerLock = GetComponentInChildren<MixerLockBehaviour>();
		mixerYogurt = GetComponentInChildren<MixerYogurtBehaviour>();
		mixerSplats = GetComponentInChildren<MixerSplatsBehaviour>();
		yogurtStream = GetComponentInChildren<YogurtStreamBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate() {
		if (state == MixerState.TurnedOn) {
			if (!soundBehavior.isAudioPlaying()) {
				Debug.Log("start");
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S026STARTMIXING);
			}
			state = MixerState.MixingStage0;
			mixerYogurt.showMixingAnimation();
			mixerFruits.showFruitsFullShaking();
			// Read only after showFruitsFullShaking, which is the call that stores the type taken
			// from the first child fruit.
			fruitType = mixerFruits.getFruitsType();
			// Every stage threshold is measured from this moment. For example, MixingStage1 ends
			// once more than 3 seconds have passed in total, not 3 seconds after stage 0 ended.
			mixingStartedTime = Time.time;
		// fruits and yogurt is mixed
		} else if (state == MixerState.MixingStage0) {
			if (assertMixingTime(1.0f)) {
				mixerSplats.setSplatsEnabled(true, fruitType);
				mixerYogurt.showMixingFruitAnimation(0, fruitType);
				state = MixerState.MixingStage1;
			}
		} else if (state == MixerState.MixingStage1) {
			if (assertMixingTime(3.0f)) {
				mixerFruits.removeFruitsFullShaking();
				mixerYogurt.showMixingFruitAnimation(1, fruitType);
				state = MixerState.MixingStage2;
				soundBehavior.stopClip();
			}
		} else if (state == MixerState.MixingStage2) {
			// Applies a turnOff that was requested before this stage was reached.
			checkForcePause();
			if (!isPlayed) {
				soundBehavior.stopClip();
				isPlayed = true;
			}
			// A pause just applied skips the timing, so the mixing sound is not started again.
			if (state == MixerState.MixingStage2 && assertMixingTime(5.0f)) {
				mixerYogurt.showMixingFruitAnimation(2, fruitType);
				state = MixerState.AlmostDone;
			}
		} else if (state == MixerState.AlmostDone) {
			checkForcePause();
			if (state == MixerState.AlmostDone && assertMixingTime(7.0f)) {
				mixerSplats.setSplatsEnabled(false, fruitType);
				mixerYogurt.pauseMixingFruitAnimation(fruitType);
				state = MixerState.Done;
			}
		// mixing finished
		} else if (state == MixerState.Done) {
			// Clearing isStarted makes a later turnOn begin a new run from TurnedOn instead of
			// resuming.
			isStarted = false;
			isMixingFinished = true;
		}
	}

	public bool getIsMixingFinished() {
		return isMixingFinished;
	}

	public bool getIsStarted() {
		return isStarted;
	}

	/// <summary>
	/// Returns true only once strictly more than the given seconds have passed. For example, mixing
	/// started at 10.0 passes a 1.0 check at 11.5 but not at 11.0.
	/// </summary>
	private bool assertMixingTime(float seconds) {
		if (!startMixing) {
			soundBehavior.stopClip();
			startMixing = true;
		}
		if (!soundBehavior.isAudioPlaying() && startMixing) {
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S026STARTMIXING);
		}
		bool assertIsMixing = false;
		float mixingTime = Time.time - mixingStartedTime;
		if (mixingTime > seconds) assertIsMixing = true;
		return assertIsMixing;
	}

	private void storePauseTime() {
		pauseTime = Time.time;
	}

	private void updateMixingStartedTime() {
		this.mixingStartedTime = mixingStartedTime + Time.time - pauseTime;
	}

	public bool assertPointOverEntrance(Vector3 point) {
		SphereCollider entranceCollider = mixerEntrance.GetComponentInChildren<SphereCollider>();
		// The point takes the entrance's z, so only x and y are tested against the sphere
		// collider's axis-aligned bounds.
		Vector3 pointForCheck = new Vector3(point.x, point.y, mixerEntrance.position.z);
		return entranceCollider.bounds.Contains(pointForCheck);
	}

	public void putAtMixerEntrance(GameObject gameObject) {
		Invoke("delayPlaySound", 0.4f);
		Vector3 spawnPoint = getSpawnPointForFruit();
		gameObject.transform.position = spawnPoint;
		// Parenting the object to the fruit container is what lets MixerFruitsBehaviour find it
		// when mixing starts.
		gameObject.transform.parent = mixerFruits.transform;
	}

	public Vector3 getYogurtBottlePoint() {
		return mixerYogurtBottlePoint.position;
	}

	public void setIsFull (bool isFull) {
		this.isFull = isFull;
	}

	public bool getIsFull () {
		return isFull;
	}

	public void setHasYogurt (bool hasYogurt) {
		this.hasYogurt = hasYogurt;
	}

	public bool getHasYogurt () {
		return hasYogurt;
	}

	public bool isMixerClosed () {
		return mixerLock.isLockClosed();
	}

	public void closeMixer () {
		// now animate
		mixerLock.invokeCloseLock();
	}

	public void turnOn () {
		// Does nothing unless the mixer is full and locked. Once mixing has started, a further
		// call resumes a pause or cancels a pending one.
		if (this.isFull && isMixerClosed()) {
			if (!isStarted) {
				isStarted = true;
				state = MixerState.TurnedOn;
			} else {
				unpauseMixing();
			}
		}
	}

	public void turnOff () {
		pauseMixing();
	}

	private void pauseMixing() {
		// In any other state the request is only flagged, and it waits for checkForcePause in
		// MixingStage2 or AlmostDone.
		if (state == MixerState.MixingStage2 || state == MixerState.AlmostDone) {
			soundBehavior.stopClip();
			storePauseTime();
			pausedState = state;
			state = MixerState.Paused;
			mixerYogurt.pauseMixingFruitAnimation(fruitType);
			mixerSplats.setSplatsEnabled(false, fruitType);
		} else {
			hasToBePaused = true;
		}
	}

	private void checkForcePause() {
		if (hasToBePaused) {
			pauseMixing();
		}
	}

	private void unpauseMixing() {
		hasToBePaused = false;
		if (state == MixerState.Paused) {
			updateMixingStartedTime();
			state = pausedState;
			mixerYogurt.unpauseMixingFruitAnimation(fruitType);
			mixerSplats.setSplatsEnabled(true, fruitType);
		}
	}

	public void fillWithYogurt() {
		yogurtStream.showStreamAnimation();
		mixerYogurt.showFillInAnimation();
	}

	private Vector3 getSpawnPointForFruit() {
		// Fruits land within 2 units on either side of the container along x.
		float randomVariation = Random.Range(-2.0f, 2.0f);
		Vector3 spawnPoint = mixerFruits.transform.position + new Vector3(randomVariation, 0.0f, 0.0f);
		return spawnPoint;
	}

	private void delayPlaySound() {
		soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S024ADDFRUITINMILK);
	}
}
