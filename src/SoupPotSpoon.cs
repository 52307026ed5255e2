/*
 * Stirring spoon for the soup pot. A touch starts a drag, and each frame the button stays held
 * moves the spoon around the Soup object at radius 4 toward the pointer. It also turns the soup
 * and both layer objects to match and raises the shader's _SoupFactor. Releasing ends the drag and
 * sound but keeps progress; once stirFactor passes 1.0, IsCompleted becomes true and input is
 * ignored.
 */
using UnityEngine;

public class SoupPotSpoon : MonoBehaviour
{
    private const float maxStirFactor = 1.0f;

    public bool IsCompleted { get; private set; }

    private bool isDragged;
    private SoundBehavior soundBehaviour;
    private GameObject soup;
    private GameObject onionSoupLayer;
    private GameObject cornSoupLayer;
    /// <summary>
    /// Starting at 0.35 and rising 0.15 per second of held stirring, this passes maxStirFactor
    /// after about 4.3 seconds.
    /// </summary>
    private float stirFactor = 0.35f;

    void Start()
    {
        IsCompleted = false;
        soundBehaviour = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
        soup = GameObject.Find("Soup");
        onionSoupLayer = GameObject.Find("onionSoup");
        cornSoupLayer = GameObject.Find("cornSoup");
    }

    void Update()
    {
        // Nothing happens until OnTouch sets isDragged, and Update does nothing after completion.
        if (isDragged == true && IsCompleted == false)
        {
            if (Input.GetMouseButton(0))
            {
                StirSoup();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isDragged = false;
                soundBehaviour.stopClip();
            }
        }
    }

    void OnTouch(UnityInputDetectorTouch t)
    {
        isDragged = true;
    }
    
    private void StirSoup()
    {
        if (!soundBehaviour.isAudioPlaying())
        {
            soundBehaviour.playClipByType(SoundBehavior.SoundEnum.S022STIRSOUP);
        }

        Vector3 dest = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        //find angle
        Vector2 vOrigin = new Vector2(0, 1);
        float angle = GetRotateAngle(vOrigin, new Vector2(dest.x - soup.transform.position.x, dest.y - soup.transform.position.y));
        
        // Shifts the angle from up-based to x-axis-based for Cos and Sin, so the spoon sits in the
        // pointer's direction. Example: a pointer straight up gives 0 + 90 = 90, the top of the
        // soup.
        angle += 90.0f;

        transform.position = new Vector3(soup.transform.position.x + 4 * Mathf.Cos(angle * Mathf.Deg2Rad), soup.transform.position.y + 4 * Mathf.Sin(angle * Mathf.Deg2Rad), soup.transform.position.z - 0.5f);
        soup.transform.localRotation = Quaternion.Euler(0, 0, angle);

        onionSoupLayer.transform.localRotation = soup.transform.localRotation;
        cornSoupLayer.transform.localRotation = soup.transform.localRotation;

        // The increment happens before the value is passed, so the material receives the updated
        // factor.
        soup.renderer.material.SetFloat("_SoupFactor", stirFactor += Time.deltaTime * 0.15f);
        if (stirFactor > maxStirFactor)
        {
            IsCompleted = true;
            soundBehaviour.stopClip();
        }
    }

    /// <summary>
    /// Counterclockwise angle in [0, 360) from a1 to a2. Example: (0,1) to (1,0) has a negative
    /// cross product, giving 270.
    /// </summary>
    float GetRotateAngle(Vector2 a1, Vector2 a2)
    {
        float pi = Mathf.Acos(-1.0f);
        a1.Normalize();
        a2.Normalize();
        float cos_a = Vector2.Dot(a1, a2);
        float radian;
        if (Mathf.Abs(cos_a - 1.0f) <= 0.000001f)//for 0.  
        {
            radian = 0.0f;
        }
        else if (Mathf.Abs(cos_a + 1.0f) <= 0.000001f)//for 180.  
        {
            radian = pi;
        }
        else
        {
            radian = Mathf.Acos(cos_a);
            double cross = a1.x * a2.y - a2.x * a1.y;
            if (cross < 0)
            {
                radian = 2 * pi - radian; //for an angle over 180.
            }
        }
        float angle = radian * 180 / pi;
        return angle;
    }
}
