/*
 * Holds one guest's data: animal type, game type, client id, and chair and sit ids, where -1 means
 * none. On Start it spawns its thinking cloud as a child. The happy sound also plays animation 0
 * on every expression sprite.
 */
using UnityEngine;

public class RestaurantClientBehaviour : MonoBehaviour
{
    public MiniGameAnimalType animalType;
    public GameType gameType;
    public int clientId;
    public int chairId = -1;
    public int sitId = -1;
    public int satisfiedSoundCount;

    public GameObject thinkingCloud;

    public AudioClip happySound;
    public AudioClip hungrySound;

    /// <summary>
    /// These names also serve as loading-screen scene names and as cloud icon animation names.
    /// </summary>
    public enum GameType
    {
        miniGame05Soup = 0,
        miniGame06Yogurt = 1,
        miniGame07Washing = 2,
        miniGame08ScrambleEgg = 3
    }

    void Start()
    {
        attachThinkingCloud();
    }

    void Update()
    {
        
    }

    private void attachThinkingCloud()
    {
        if (thinkingCloud != null)
        {
            GameObject cloud = (GameObject) Instantiate(thinkingCloud);
            cloud.transform.parent = this.transform;
        }
    }

    public void showSatisfiedMood()
    {
        playHappySound();
    }

    private void revertToNormal()
    {
    }

    /// <summary>
    /// A local offset. Callers subtract it from a target so that the feet, not the pivot, land on
    /// that target.
    /// </summary>
    public Vector3 getFeetPosition()
    {
        return transform.FindChild("FeetMarker").localPosition;
    }

    public void setCollider(bool colliderEnabled)
    {
        collider.enabled = colliderEnabled;
    }

    public void playHappySound()
    {
        audio.PlayOneShot(happySound);
        showHappyFace();
    }

    private void showHappyFace()
    {
        Transform expression = transform.FindChild("Expression");
        PackedSprite[] allExpressionSprites = expression.GetComponentsInChildren<PackedSprite>();

        foreach (PackedSprite sprite in allExpressionSprites)
        {
            sprite.PlayAnim(0);
        }
    }

    public void playHungrySound()
    {
        audio.PlayOneShot(hungrySound); 
    }
}
