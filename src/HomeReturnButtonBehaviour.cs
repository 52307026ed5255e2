/*
 * On release, this turns the banner button back on, switches to the main building music and moves
 * the camera to the Floor1 child of the scrolling building.
 */
using UnityEngine;

public class HomeReturnButtonBehaviour : MonoBehaviour {
    private BuildingScrollingBehaviour buildingScrolling;
    private AddBannerButtonBehaviour addBannerButton;
    private Transform firstFloor;
    private SoundBehavior soundBehaviour;

    void Start () {
        buildingScrolling = (BuildingScrollingBehaviour) FindObjectOfType(typeof(BuildingScrollingBehaviour));
        addBannerButton = (AddBannerButtonBehaviour) FindObjectOfType(typeof(AddBannerButtonBehaviour));
        firstFloor = buildingScrolling.transform.FindChild("Floor1");
        soundBehaviour = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
    }

    void Update () {
        
    }

    void OnTouchRelease(UnityInputDetectorTouch touch){
        goToMainPosition();
    }

    private void goToMainPosition() {
        addBannerButton.enableButton();

        soundBehaviour.switchBackgroundAudio(SoundBehavior.SoundEnum.M2MAINBUILDINGBACKGROUNDMUSIC);

        Vector2 firstFloorPosition = firstFloor.position;
        Vector3 target = new Vector3(firstFloorPosition.x, firstFloorPosition.y, Camera.mainCamera.transform.position.z);
        // The third argument is false here and true in the road move.
        // StartAnimationBehaviour.isCameraInMainBuilding is left unchanged.
        buildingScrolling.MoveCameraToWithSetLock(target, 1f, false);
    }

}
