/*
 * Makes each child input detector a debug button: releasing one passes the text of its TextMesh to
 * MainBehaviour as the minigame override.
 */
using UnityEngine;

public class DebugButtonsBehaviour : MonoBehaviour {

    void Start () {
      
        UnityInputDetectorBehaviour[] allButtons = GetComponentsInChildren<UnityInputDetectorBehaviour>();

        for (int i = 0; i < allButtons.Length; i++) {
            allButtons[i].addExternalListener(this.gameObject);
        }

    }

    void Update () {

    }

    void OnTouchRelease(UnityInputDetectorTouch touch){
 
        TextMesh t = touch.source.GetComponent<TextMesh>();

        MainBehaviour.setOverrideMinigame(t.text);
    }

}
