/*
 * Puts the parents scene behind the parent lock: a release raises the lock with this object as
 * target, and the unlock message loads the loading scene with parents queued next.
 */
using UnityEngine;

public class LoadForParentBehaviour : MonoBehaviour {
    
    private ParentLock parentLock;

    void Start () {
        parentLock = (ParentLock) FindObjectOfType(typeof(ParentLock));
    }

    void Update () {
    
    }

    void OnTouchRelease(UnityInputDetectorTouch touch){
        parentLock.BringParentLock(this.gameObject);
    }

    void OnParentLockUnlocked() {
        GoToForParentScene();
    }

    void GoToForParentScene() {
        LoadingScreenBehaviour.nextScene = "parents";
        Application.LoadLevelAdditive("loading");
    }

}
