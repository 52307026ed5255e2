/*
 * On release, this moves the camera back to the road view, but only while the parent lock window
 * is not showing. Start caches every scene object the move needs, so goToRoadPosition must not run
 * before Start.
 */
using UnityEngine;

public class HomeButtonBehaviour : MonoBehaviour {
    private BuildingScrollingBehaviour buildingScrolling;
    private AddBannerButtonBehaviour addBannerButton;
    private ParentLock parentLock;
    private Transform road;
    private SoundBehavior soundBehaviour;

    void Start () {
        buildingScrolling = (BuildingScrollingBehaviour) FindObjectOfType(typeof(BuildingScrollingBehaviour));
        addBannerButton = (AddBannerButtonBehaviour) FindObjectOfType(typeof(AddBannerButtonBehaviour));
        parentLock = UnityObjectHelper.FindObjectByType<ParentLock>();
        road = buildingScrolling.transform.FindChild("Road");
        soundBehaviour = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
    }

    void Update () {
        
    }

    void OnTouchRelease(UnityInputDetectorTouch touch){
        if (!parentLock.IsOnScreen()) {
            goToRoadPosition();
        }
    }

    public void goToRoadPosition() {
        addBannerButton.disableButton();

        soundBehaviour.switchBackgroundAudio(SoundBehavior.SoundEnum.M4STARTSCREENMUSIC);

        Vector2 roadPosition = road.position;
        // The camera keeps its own z, so only x and y change; the road position is cut to two
        // dimensions first.
        Vector3 target = new Vector3(roadPosition.x, roadPosition.y, Camera.mainCamera.transform.position.z);

        buildingScrolling.MoveCameraToWithSetLock(target, 1f, true);
        // ParentLock reads this flag when its window closes, and keeps scrolling locked while the
        // camera is out here.
        StartAnimationBehaviour.isCameraInMainBuilding = false;
    }

}
