/*
 * Runs a trash spot where pieces spawn in a box area and are removed when they enter this object's
 * trigger. A static count for each area id is shared by all instances and survives scene loads,
 * and Update spawns pieces until the local list matches that count. Emptying a count starts a 20
 * second timer that refills it to four, and for ids above zero marks two wards satisfied. Each
 * eaten piece shows the bin's second frame for a second, and every fourth piece plays the Burg
 * clip.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrashAreaBehaviour : MonoBehaviour {
    public int id = 2;
    public GameObject trashPrefab;
    private BoxCollider area;
    private float spawnZ;
    private List<GameObject> pieces;
    public static List<int> amounts;
    private static List<float> nextTime;
    private const int MAX_AMOUNT = 4;
    public int binIndex;
    public AudioClip frogClip;
    public AudioClip duckClip;
    public AudioClip frogBurgClip;
    public AudioClip duckBurgClip;
    public AudioClip trashSpawnClip;
    private int eatTrashCount = 0;

    void Start () {

        // On iPhone players whose generation name lacks iPad, the area destroys itself before it
        // touches the shared lists.
        if(Application.platform == RuntimePlatform.IPhonePlayer && iPhoneSettings.generation.ToString().IndexOf("iPad") == -1){
            Destroy(this.gameObject);
            return;
        }

        // nextTime holds each area's refill time under its id; float.MaxValue means no refill is
        // pending.
        if(amounts == null){
            amounts = new List<int>();
            nextTime = new List<float>();
        }
        pieces = new List<GameObject>();
        area = transform.FindChild("spawnArea").GetComponent<BoxCollider>();
        transform.FindChild("trashbin").GetComponent<PackedSprite>().PlayAnim(binIndex);
        transform.FindChild("trashbin").GetComponent<PackedSprite>().PauseAnim();
        transform.FindChild("trashbin").GetComponent<PackedSprite>().SetCurFrame(0);
        // Both lists grow until index id exists. New slots start full, with no timer pending.
        while(amounts.Count <= id){
            amounts.Add(MAX_AMOUNT);
            nextTime.Add(float.MaxValue);
        }

    }

    void Update () {

        // pieces starts empty for each instance, so the first frame spawns the whole stored count.
        // A partly emptied area therefore keeps its remaining number after a reload.
        while(amounts[id] > pieces.Count){
            spawn();
        }
        // This area's timer refills its slot when it fires, then is cleared.
        if(Time.time >= nextTime[id]){
            amounts[id] = MAX_AMOUNT;
            nextTime[id] = float.MaxValue;
        }

    }

    void OnAnimationDone(){
        transform.FindChild("trashbin").GetComponent<PackedSprite>().PlayAnim(binIndex);
        transform.FindChild("trashbin").GetComponent<PackedSprite>().PauseAnim();
        transform.FindChild("trashbin").GetComponent<PackedSprite>().SetCurFrame(0);
    }

    void OnTriggerEnter(Collider c){
        // Only objects with a TrashPieceBehaviour count. Anything else entering the trigger is
        // ignored.
        if(c.GetComponent<TrashPieceBehaviour>() != null){
            pieces.Remove(c.gameObject);
            amounts[id]--;
            if(amounts[id] <= 0){
                nextTime[id] = Time.time + 20f;
                if(id != 0){
                    // Example: id 2 marks wards 2 and 3, and id 1 marks wards 0 and 1. Id 0 marks
                    // none.
                    FindAnimalOnBedScript.showSatisfiedOnWard((id - 1) * 2);
                    FindAnimalOnBedScript.showSatisfiedOnWard((id - 1) * 2 + 1);
                }
            }
            Destroy(c.gameObject);
            transform.FindChild("trashbin").GetComponent<PackedSprite>().PlayAnim(binIndex);
            transform.FindChild("trashbin").GetComponent<PackedSprite>().PauseAnim();
            transform.FindChild("trashbin").GetComponent<PackedSprite>().SetCurFrame(1);
            // Frame 1 stays for one second, then OnAnimationDone puts frame 0 back.
            Invoke("OnAnimationDone", 1.0f);
            // This counts pieces eaten by this instance only. The fourth gets the Burg clip, and
            // the count starts over. binIndex 0 picks the frog clips and any other value the duck
            // clips.
            if(++eatTrashCount >= 4){
                if(binIndex == 0){
                    audio.PlayOneShot(frogBurgClip);
                }else{
                    audio.PlayOneShot(duckBurgClip);
                }
                eatTrashCount = 0;
            }else{
                if(binIndex == 0){
                    audio.PlayOneShot(frogClip);
                }else{
                    audio.PlayOneShot(duckClip);
                }    
            }          
        }
    }

    void spawn(){
        GameObject piece = (GameObject)Instantiate(trashPrefab);
        Vector3 p = new Vector3();
        // x and y are picked uniformly inside the area's world bounds, and z comes from this
        // object.
        p.x = area.bounds.min.x + UnityEngine.Random.Range(0f, area.bounds.size.x);
        p.y = area.bounds.min.y + UnityEngine.Random.Range(0f, area.bounds.size.y);
        p.z = transform.position.z;
        area.transform.TransformPoint(p);
        piece.transform.position = p;
        pieces.Add(piece);
    }

}
