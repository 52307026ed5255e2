/*
 * Lets the player drag a food or drink toward the animal and feed it. A touch starts dragging and
 * opens the mouth, and while the button is held, Update steers the rigidbody's velocity toward the
 * pointer. On release, the last pointer position is tested against the mouth. A hit hides the food
 * or plays the drink sprite, stops the smoke and marks it eaten; a miss closes the mouth again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EatingPlateBehaviour : MonoBehaviour
{
    public bool isDragged;
    private Vector3 lastPosition;
    private EatingAnimalBehaviour animal;
    private Bounds tableBounds;
    private float offSet = 5;
    private bool foodEaten;
    private bool isDrink;
    private GameObject smoke;
    private float maxPower = 20f;
    private bool isCookie;

    void Start()
    {
        foodEaten = false;
        animal = (EatingAnimalBehaviour)FindObjectOfType(typeof(EatingAnimalBehaviour));
        tableBounds = GameObject.Find("Table").renderer.bounds;
        smoke = GameObject.Find("EatingFoodSmoke");	
		// For gingerCookies in right order
		if(gameObject.name.Contains("Cookie")){
			isCookie = true;
			// Requires at least as many stored ids as child sprites. Each child plays animation 0
			// with second argument id minus 1, so an id of 1 becomes 0.
			List<int> ids = DataStore.GetInstance().gingerCookieIds;
			PackedSprite[] childSprites = gameObject.GetComponentsInChildren<PackedSprite>();
			for(int i = 0; i < childSprites.Length; i++){
				childSprites[i].PlayAnim (0,ids[i]-1);
				
			}
		}
        AddSmokeToCorrectFood();
    }

    void Update()
    {
        // Once the button goes up, the velocity is no longer overwritten each frame, so physics
        // takes over.
        if (isDragged)
        {
            if (Input.GetMouseButton(0))
            {
                doMove();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isDragged = false;
            }
        }
    }

    void OnTouch(UnityInputDetectorTouch t)
    {
        isDragged = true;
        if (!foodEaten)
        {
            animal.OpenMouth();
        }
    }

    private void doMove()
    {
        Vector3 point = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        point.z = 0;
        Vector3 forceVector = point - transform.position;
        forceVector.z = 0;
        // Sets the velocity that would close the gap in one frame, capped at maxPower. Example: a
        // point 0.5 units away at 60 fps gives 30, so the speed is set to 20.
        forceVector *= 1 / Time.deltaTime;
        float mag = forceVector.magnitude;
        forceVector.Normalize();
        forceVector *= Mathf.Min(mag, maxPower);
        rigidbody.velocity = forceVector;
        // Kept for OnTouchRelease, which tests this pointer point against the mouth, not the
        // object's own position.
        lastPosition = point;
    }

    void OnTouchRelease(UnityInputDetectorTouch t)
    {
        // After the food is eaten, a further hit does nothing and a miss leaves the mouth as it
        // is.
        if (animal.AssertIfInMouth(lastPosition) && !foodEaten)
        {
            // The rotation is reset to the identity, as in the shaker.
            transform.rotation = Quaternion.identity;
            if (!isCookie)
            {
                if (!isDrink)
                {
                    gameObject.GetComponent<PackedSprite>().Hide(true);
                }
                else
                {
                    gameObject.GetComponentsInChildren<PackedSprite>()[0].PlayAnim(0);
                }
            }
            else
            {
                PackedSprite[] sprites = gameObject.GetComponentsInChildren<PackedSprite>();
                for (int i = 0; i < sprites.Length; ++i)
                {
                    sprites[i].Hide(true);
                }
            }
            foodEaten = true;
            // The shared smoke emitter is switched off even for foods that never started it.
            smoke.particleEmitter.emit = false;


        }
        else if (!foodEaten)
        {
            animal.CloseMouth();
        }
    }

    private void AddSmokeToCorrectFood()
    {
        // Drinks get smoke only when their first child's name contains Soup. Foods always carry
        // the smoke, but cookies never switch it on.
        if (gameObject.name.Contains("Drinking"))
        {
			isDrink = true;
            if (gameObject.transform.GetChild(0).name.Contains("Soup"))
            {
                smoke.transform.parent = transform;
                smoke.particleEmitter.emit = true;
            }
        }
        else
        {
            smoke.transform.parent = transform;
            if (!gameObject.name.Contains("Cookie"))
            {
                smoke.particleEmitter.emit = true;
            }
            isDrink = false;
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Table")
        {
            Debug.Log("FoodFall");
            SoundBehavior soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
            soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S071FOODFALL);
            soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S071FOODFALL);
        }
    }
}
