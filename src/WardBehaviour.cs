/*
 * Each tap steps a ward's bed sprite to its next frame and records the shown frame in wardImageId.
 * Releases that end a building drag are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider), typeof(PackedSprite))]
public class WardBehaviour : MonoBehaviour {
  public int wardId;
  public bool hasAnimal;
  public int floor;
  public int wardImageId;

  PackedSprite bedSprite;

  // Use this for initialization
  void Start () {
    bedSprite = GetComponent<PackedSprite>();
    setBedImage(wardImageId);
  }
  
  // Update is called once per frame
  void Update () {
  }

  void OnTouchRelease(UnityInputDetectorTouch t) {
      BuildingScrollingBehaviour bs = FindObjectOfType(typeof(BuildingScrollingBehaviour)) as BuildingScrollingBehaviour;
      // A release that ends a scroll drag does not count as a tap.
      if(bs.isDragging() == false){
          audio.Play();
          changeBedImage();
      }
  }


  void setBedImage(int imageId) {
    bedSprite.SetCurFrame(imageId);
  }
  
  void changeBedImage(){
    int frameCount = bedSprite.GetCurAnim().GetFrameCount();
    int curPosition = bedSprite.GetCurAnim().GetCurPosition();
    ++curPosition;
    // Example: with four frames, frame 3 wraps to 0, so repeated taps loop 0, 1, 2, 3, 0.
    if(curPosition >= frameCount){
      curPosition = 0;
    }
    bedSprite.SetCurFrame(curPosition);
    wardImageId = curPosition;
  }
}
