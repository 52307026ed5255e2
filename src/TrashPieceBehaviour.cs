/*
 * Makes a trash piece draggable by steering its rigidbody's velocity toward the pointer, and
 * spawns a particle prefab when the piece is destroyed during play. A static flag tells other code
 * whether any piece is being dragged.
 */
using UnityEngine;

public class TrashPieceBehaviour : MonoBehaviour {

    private static bool draggingPiece = false;

    private bool dragging;
    private bool quitting;
    public GameObject particlePrefab;
    public AudioClip trashPickClip;
    public float maxPower = 1f;

    void Start () {
        PackedSprite p = GetComponent<PackedSprite>();
        p.PlayAnim(0);
        p.StopAnim();
        // Shows a random frame of the first animation. The upper argument is the last frame index,
        // one less than the frame count.
        int frame = Mathf2.BetterRandomInt(0, p.GetCurAnim().GetFrameCount() - 1);
        p.SetCurFrame(frame);
    }

    void Update () {

        if(dragging){
            Vector3 touchPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            touchPos.z = 0;
            Vector3 piecePos = transform.position;
            piecePos.z = 0;
            Vector3 dragVec = touchPos - piecePos;
            // Dividing by deltaTime gives the speed needed to close the gap in one frame, which is
            // then capped at maxPower. Example: a 0.5 unit gap at 0.02 s gives 25, cut to 1 with
            // the default maxPower.
            dragVec *= (1f/Time.deltaTime);
            float magnitude = dragVec.magnitude;
            dragVec.Normalize();
            dragVec *= Mathf.Min(magnitude, maxPower);
            rigidbody.velocity = dragVec;
        }
    }

    public static bool isPieceBeingDragged() {
        return draggingPiece;
    }

    void OnTouch(UnityInputDetectorTouch touch){
        draggingPiece = true;
        dragging = true;
        audio.PlayOneShot(trashPickClip);
    }

    void OnTouchReleaseAnywhere(){
        draggingPiece = false;
        dragging = false;
    }

    void OnApplicationQuit(){
        quitting = true;
    }

    void OnDestroy(){
        // The shared flag is cleared only when this piece was being dragged.
        if(dragging){
            draggingPiece = false;
        }
        // No puff when the scene is unloaded or the game quits.
        if(!quitting && !Application.isLoadingLevel){
            GameObject p = (GameObject)Instantiate(particlePrefab);
            p.transform.position = transform.position;
        }
    }

}
