/*
 * Hides the renderer of every child PackedSprite at Start. showStreamAnimation shows them all,
 * starts each sprite's first animation and plays this object's animation; hideSplash hides them
 * again without stopping their animations.
 */
using UnityEngine;

public class YogurtStreamBehaviour : MonoBehaviour 
{
    private PackedSprite yogurtStreamSprite;

    // Use this for initialization
	void Start () 
    {
        this.setSpritesAnimating(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void setSpritesAnimating(bool animating)
    {
        PackedSprite[] sprites = this.GetComponentsInChildren<PackedSprite>();
        foreach(PackedSprite sprite in sprites)
        {
            sprite.transform.renderer.enabled = animating;

            if(animating)
            {
                sprite.PlayAnim(0);
            }
        }
    }

    public void showStreamAnimation()
    {
        this.setSpritesAnimating(true);
        this.animation.Play();
    }

    private void hideSplash()
    {
        this.setSpritesAnimating(false);
    }
}
