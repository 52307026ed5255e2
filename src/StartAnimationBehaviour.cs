/*
 * Runs the title intro and hands the scene over to play. On first load it disables the banner
 * button and scrolling and sets the intro animation to its start. A tap on the play button turns
 * off the UI colliders and plays StartAnimation. The static animationPlayed flag, set in
 * startGame, makes later loads skip straight to play and show the promotion screen if enabled, and
 * it tells MainBehaviour to start its arrival loop. After the intro, the play button instead moves
 * the camera to the first floor.
 */
using UnityEngine;

public class StartAnimationBehaviour : MonoBehaviour
{
    private BuildingScrollingBehaviour buildingScrolling;
    private MainBehaviour mainBehaviour;
    private CarSetBehaviour carSet;
    private PandaBehaviour panda;
    private Transform uiButtons;
    private Transform playButtonSmokePoof;
    private Transform playButton;
    private Transform firstFloor;
    private SoundBehavior soundBehaviour;
    private ScreenPromotionScript2 screenPromotion;
    private AddBannerButtonBehaviour bannerButton;

    public static bool isCameraInMainBuilding = false;
    /// <summary>
    /// Static, so it outlives scene reloads; once it is true the intro does not replay in this run.
    /// </summary>
    public static bool animationPlayed = false;
    

    void Start()
    {
        Input.multiTouchEnabled = false;
        init();

        if (!animationPlayed)
        {
            bannerButton.disableButton();
            buildingScrolling.enabled = false;
            AnimationHelper.SetToPercentageAndPlay(animation, 0);
        }
        else
        {
            startGame();
            if (PersistentStorageManager.data.showPromotion)
            {
                ShowPromotionScreen();
            }
        }
    }

    private void init()
    {
        buildingScrolling = (BuildingScrollingBehaviour)FindObjectOfType(typeof(BuildingScrollingBehaviour));
        mainBehaviour = (MainBehaviour)FindObjectOfType(typeof(MainBehaviour));
        carSet = (CarSetBehaviour)FindObjectOfType(typeof(CarSetBehaviour));
        panda = (PandaBehaviour)FindObjectOfType(typeof(PandaBehaviour));
        
        uiButtons = transform.FindChild("UI");
        playButtonSmokePoof = uiButtons.FindChild("PlayButtonSmokePoof");
        playButton = uiButtons.FindChild("PlayButton");
        playButton.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);

        firstFloor = buildingScrolling.transform.FindChild("Floor1");

        soundBehaviour = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));

        screenPromotion = (ScreenPromotionScript2)FindObjectOfType(typeof(ScreenPromotionScript2));

        bannerButton = (AddBannerButtonBehaviour)FindObjectOfType(typeof(AddBannerButtonBehaviour));
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Any touch this object hears sets isCameraInMainBuilding, whether or not it came from the
    /// play button.
    /// </summary>
    void OnTouch(UnityInputDetectorTouch touch)
    {
        if (touch.source.transform == playButton)
        {
            if (!animationPlayed)
            {
                PlayStartAnimation();
            }
            else
            {
                goToMainPosition();
                bannerButton.enableButton();
            }
        }

        isCameraInMainBuilding = true;
    }

    /// <summary>
    /// The UI colliders go off first so the play button cannot restart the intro while it plays.
    /// </summary>
    private void PlayStartAnimation()
    {
        disableUI();
        animation.Play("StartAnimation");
    }

    private void AnimatePromotionScreen()
    {
        if (PersistentStorageManager.data.showPromotion)
        {
            screenPromotion.PlayScreenAnimation();
        }
    }

    private void ShowPromotionScreen()
    {
        screenPromotion.ShowScreen();
    }

    private void MakePlayButtonSmokePoof()
    {
        playButtonSmokePoof.GetComponent<ParticleEmitter>().Emit();
    }

    private void PopOutAddBannerButton()
    {
        bannerButton.PopOutButtonWithAnimation();
    }

    /// <summary>
    /// Hands over control after the intro: scrolling is enabled and unlocked (a parent lock closed
    /// on the road leaves it locked), and the camera and UI are detached from this object so they
    /// are not moved by its animation.
    /// </summary>
    private void startGame()
    {
        animationPlayed = true;

        buildingScrolling.enabled = true;
        BuildingScrollingBehaviour.lockedNow = false;
        Camera.mainCamera.transform.parent = null;
        uiButtons.parent = null;
        enableUI();
    }

    private void enableUI()
    {
        setUiColliders(true);
    }

    private void disableUI()
    {
        setUiColliders(false);
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive children, so their colliders are left unchanged.
    /// </summary>
    private void setUiColliders(bool collidersEnabled)
    {
        var colliders = uiButtons.GetComponentsInChildren<Collider>();
        foreach (Collider item in colliders)
        {
            item.enabled = collidersEnabled;
        }
    }

    /// <summary>
    /// MainBehaviour's tryToAddNewAnimal also re-arms its three-second loop.
    /// </summary>
    private void addNewAnimalAndPlayPandaAnimation()
    {
        mainBehaviour.tryToAddNewAnimal();
        panda.playWavingAnimation();
    }

    /// <summary>
    /// The target uses Floor1's x and y with the camera's current z; converting to a Vector2 drops
    /// Floor1's z.
    /// </summary>
    private void goToMainPosition()
    {
        soundBehaviour.switchBackgroundAudio(SoundBehavior.SoundEnum.M2MAINBUILDINGBACKGROUNDMUSIC);
        Vector2 floorPosition = firstFloor.position;
        Vector3 newPos = new Vector3(floorPosition.x, floorPosition.y, Camera.mainCamera.transform.position.z);

        buildingScrolling.MoveCameraToWithSetLock(newPos, 1, false);
    }
}
