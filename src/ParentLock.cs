/*
 * Runs a pop-up gate that asks for a random number of taps, from two to five, before it tells a
 * target object that it is unlocked. BringParentLock blocks building scrolling and the play
 * button, then scales the window up. Each counted tap plays a sound and emits particles.
 * LateUpdate checks the count against two timers: the exact count held for one second unlocks,
 * while a pause longer than 2.5 s, or one tap too many, closes the window. The shrink's completion
 * handler restores scrolling and the play button and clears isLocked, and new requests are refused
 * until it runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ParentLock : MonoBehaviour {
    /// <summary>
    /// The values are the required tap counts. The lower-cased names are the snippet keys for the
    /// word shown on screen.
    /// </summary>
    enum TapNumberName {
        Two = 2, Three = 3, Four = 4, Five = 5
    }

    private Transform closeButton;
    private Transform tapArea;
    private Transform textTapNumber;    
    private ParticleEmitter lockParticles;
    private AudioSource lockAudioSource;

    /// <summary>
    /// isOnScreen means the window is up and taking taps. isLocked lasts from BringParentLock until
    /// the close animation ends, so it outlasts isOnScreen.
    /// </summary>
    private bool isOnScreen;
    private bool isLocked;
    private int tapCount;
    private int tapCountRequired;
    private float tapTime;
    private GameObject onUnlockTarget;

    /// <summary>
    /// The first value is the pause after the last tap that makes an incomplete sequence fail. The
    /// second is how long the exact count must stand before unlocking.
    /// </summary>
    private float tapTimeOut = 2.5f;
    private float tapTimeOutFinal = 1f;
 
	void Start () {
        closeButton = transform.FindChild("CloseButton");        
        closeButton.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);

        tapArea = transform.FindChild("TapArea");
        tapArea.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(this.gameObject);

        textTapNumber = transform.FindChild("Text/TextTapNumber");

        lockParticles = GetComponentInChildren<ParticleEmitter>();

        lockAudioSource = transform.FindChild("LockSound").audio;

        // The window starts at zero scale with its colliders off, without animating.
        HideWindowImmediately();
	}
    
    void LateUpdate () {
        if (isOnScreen) {
            ProcessLock();
        }
    }

    /// <summary>
    /// Nothing happens before the first tap, so an untouched window stays open until the close
    /// button is pressed. Example with 3 required: taps at 0.0, 0.5 and 0.9 s unlock on the first
    /// frame after 1.9 s. Stopping after the tap at 0.5 s closes the window after 3.0 s.
    /// </summary>
    private void ProcessLock() {
        if (tapCount > 0) {
            if ((tapCount == tapCountRequired) && (AssertTimeOutFinal())) {
                DoUnlock();
            } else if (AssertTimeOut()) {
                Debug.Log("Parent lock is locked!");
                HideWindow();
            }
        }
    }

    private void DoUnlock() {
        // The window closes at once, so the target is told only once; isLocked stays true until
        // the close animation finishes.
        if (isLocked) {
            Debug.Log("Parent lock is unlocked!");
            HideWindow();
            onUnlockTarget.SendMessage("OnParentLockUnlocked", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Both child detectors report to this object, and the touch source tells the tap area apart
    /// from the close button.
    /// </summary>
    void OnTouch(UnityInputDetectorTouch touch) {
        Transform listener = touch.source.transform;

        if (listener == tapArea) {
            ProcessTap();
        } else if (listener == closeButton) {
            HideWindow();
        }
    }

    private void PlayLockSound() {
        lockAudioSource.PlayOneShot(lockAudioSource.clip);
    }

    /// <summary>
    /// Each counted tap restarts the timeout clock. A tap beyond the required count closes the
    /// window at once, with no unlock.
    /// </summary>
    private void ProcessTap() {
        tapCount++;
        if (tapCount <= tapCountRequired) {
	        PlayLockSound();
            ShowLockParticles();
            tapTime = Time.time;
        } else {
            HideWindow();
        }
    }
    
    private void ShowLockParticles() {
        lockParticles.Emit();
    }

    private bool AssertTimeOut() {
        return AssertTimeOutForPeriod(tapTimeOut);
    }

    private bool AssertTimeOutFinal() {
        return AssertTimeOutForPeriod(tapTimeOutFinal);
    }

    /// <summary>
    /// This is true only when strictly more than the period has passed since tapTime. ShowWindow
    /// also sets tapTime, so the clock starts when the window opens.
    /// </summary>
    private bool AssertTimeOutForPeriod(float timeOutPeriod) {
        bool isTimeOut = false;
        float tapTimeElapsed = Time.time - tapTime;
        if (tapTimeElapsed > timeOutPeriod) {
            isTimeOut = true;
        }
        return isTimeOut;
    }

    /// <summary>
    /// A request is ignored while an earlier one is still locked, including during the close
    /// animation, so the first target is kept.
    /// </summary>
    public void BringParentLock(GameObject onUnlockTarget) {
        if (!isLocked) {
            this.onUnlockTarget = onUnlockTarget;
            isLocked = true;
            TriggerScrollBuilding(false);
            TriggerPlayButton(false);
            ShowWindow();
        }
    }

    /// <summary>
    /// Each opening resets the count and picks a new required number.
    /// </summary>
    private void ShowWindow() {
        if (!isOnScreen) {
            tapTime = Time.time;
            tapCount = 0;
            isOnScreen = true;
            AssignRandomTapNumber();
            EnableColliders();
            PopLockUp();
        }
    }

    /// <summary>
    /// Closing this way never messages the unlock target. Only DoUnlock does that.
    /// </summary>
    public void HideWindow() {
        if (isOnScreen) {
            isOnScreen = false;
            DisableColliders();
            PopLockDown();
        }
    }

    private void HideWindowImmediately() {
        isOnScreen = false;
        DisableColliders();
        transform.localScale = new Vector3();
    }

    /// <summary>
    /// The window is centred on the camera in x and y before it grows from zero scale.
    /// </summary>
    private void PopLockUp() {
        transform.position = Vector3Helper.ModifyXY(
            transform.position, Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y
        );
        iTween.ScaleTo(
            gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", .35f, "easetype", iTween.EaseType.easeOutBack)
        );
    }

    /// <summary>
    /// iTween calls OnLockDown on this object when the 0.35 s shrink ends.
    /// </summary>
    private void PopLockDown() {
        iTween.ScaleTo(
            gameObject, iTween.Hash(
                "scale", new Vector3(), "time", .35f, "easetype", iTween.EaseType.easeInBack,
                "oncomplete", "OnLockDown", "oncompletetarget", this.gameObject
            )
        );
    }

    /// <summary>
    /// Runs at the end of the shrink animation; the building's colliders come back, and scrolling
    /// too if the camera is in the main building, since the road view keeps it locked.
    /// </summary>
    void OnLockDown() {
        TriggerScrollBuilding(true);
        BuildingScrollingBehaviour.lockedNow = !StartAnimationBehaviour.isCameraInMainBuilding;
        TriggerPlayButton(true);
        isLocked = false;
    }

    private void EnableColliders() {
        SetColliders(true);
    }

    private void DisableColliders() {
        SetColliders(false);
    }

    /// <summary>
    /// This covers every collider under this object, including the tap area and close button, so a
    /// hidden window takes no touches.
    /// </summary>
    private void SetColliders(bool collidersEnabled) {
        List<Collider> colliders = new List<Collider>(GetComponentsInChildren<Collider>());
        colliders.ForEach(delegate(Collider col) {
            col.enabled = collidersEnabled;
        });
    }

    private void AssignRandomTapNumber() {
        TapNumberName tapNumberName = GetRandomTapNumberName();
        ShowTapNumberText(tapNumberName);
        tapCountRequired = (int) tapNumberName;
    }

    private void ShowTapNumberText(TapNumberName tapNumberName) {
        // If the snippet comes back empty, the upper-case enum name, such as FOUR, is shown
        // instead.
        string tapNumberNameString = LanguageManager.GetSnippet(tapNumberName.ToString().ToLower());
        if (tapNumberNameString.Length == 0) {
            tapNumberNameString = tapNumberName.ToString().ToUpper();
        }
        // Every tk2dTextMesh under the text node gets the same word and is committed after the
        // change.
        List<tk2dTextMesh> tapNumberTextMeshes = new List<tk2dTextMesh>(textTapNumber.GetComponentsInChildren<tk2dTextMesh>());
        tapNumberTextMeshes.ForEach(delegate(tk2dTextMesh tapNumberTextMesh){
            SetTextToMesh(tapNumberTextMesh, tapNumberNameString);
        });
    }

    private void SetTextToMesh(tk2dTextMesh textMesh, string text) {
        textMesh.text = text;
        textMesh.Commit();
    }

    private ParentLock.TapNumberName GetRandomTapNumberName() {
        // All four enum values go into the list, so GetAny can return any count from two to five.
        List<ParentLock.TapNumberName> tapNumberNames = new List<ParentLock.TapNumberName>((ParentLock.TapNumberName[]) Enum.GetValues(typeof(ParentLock.TapNumberName)));
        RandomList<ParentLock.TapNumberName> randomTapNumberNames = new RandomList<ParentLock.TapNumberName>(tapNumberNames);

        return randomTapNumberNames.GetAny();
    }

    /// <summary>
    /// This sets the static scroll lock and switches every collider under the scrolling building,
    /// so a BuildingScrollingBehaviour must exist in the scene.
    /// </summary>
    private void TriggerScrollBuilding(bool on) {
        BuildingScrollingBehaviour.lockedNow = !on;
        BuildingScrollingBehaviour buildingScrollingBehaviour = FindObjectOfType(typeof(BuildingScrollingBehaviour)) as BuildingScrollingBehaviour;
        List<Collider> colliders = new List<Collider>(buildingScrollingBehaviour.GetComponentsInChildren<Collider>());
        colliders.ForEach(delegate(Collider c) {
            c.enabled = on;
        });
    }

    private void TriggerPlayButton(bool on) {
        PlayButtonBehavior playButtonBehavior = UnityObjectHelper.FindObjectByType<PlayButtonBehavior>();
        playButtonBehavior.TriggerButton(on);
    }

    public bool IsOnScreen() {
        return isOnScreen;
    }

}
