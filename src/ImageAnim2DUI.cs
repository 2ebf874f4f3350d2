/*
 * Drives a looping effect on one UI Image through a single coroutine: it can step through a sprite
 * list, turn the image one degree per tick, or pulse its scale. OnEnable starts the effect chosen
 * by animType when autoPlay is set, and OnDisable stops it. PlayAction and StopAction can also be
 * called at any time. The running coroutine is kept in ienumAnim so StopAction can halt it. speed
 * is the wait in seconds between ticks, so larger values run slower.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ImageAnim2DUI : MonoBehaviour
{
    /// <summary>
    /// Image Object for actor
    /// </summary>
    public Image imageActor;

    /// <summary>
    /// Sprites using animation.
    /// </summary>
    public List<Sprite> sprites;

    [Header("Setting")]
    /// <summary>
    /// AnimationType
    /// </summary>
    public AnimType animType;

    [Header("State")]
    /// <summary>
    /// Sprite Index
    /// </summary>
    public int index = 0;

    /*------ state ------*/

    /// <summary>
    /// ImageAnimation.
    /// </summary>
    IEnumerator ienumAnim;

    /// <summary>
    /// Start Automatically
    /// </summary>
    public bool autoPlay = true;

    /// <summary>
    /// Speed
    /// </summary>
    public float speed = 1f;

	// Use this for initialization
	void Start ()
    {
	}

    void OnEnable()
    {
        if (autoPlay)
            PlayAction();
    }

    void OnDisable()
    {
        StopAction();
    }

    /// <summary>
    /// Play Animation from using animation.
    /// </summary>
    public void PlayAction()
    {
        // Stopping first keeps at most one effect coroutine alive. Calling PlayAction twice, or
        // again after changing animType, swaps the effect instead of stacking a second one.
        StopAction();
        
        switch (animType)
        {
            case AnimType.SpriteAnim:
                ienumAnim = IEnumSpriteAnim();
                break;
            case AnimType.Rotation:
                ienumAnim = IEnumSpriteRoate();
                break;
            case AnimType.Scale:
                ienumAnim = IEnumSpriteScale();
                break;
            default:
                break;
        }

        StartCoroutine(ienumAnim);
    }



    /// <summary>
    /// Actor Sprite Animation
    /// </summary>
    IEnumerator IEnumSpriteAnim()
    {
        while (true)
        {
            yield return new WaitForSeconds(speed);
            // Wraps around the list: with 4 sprites and index 3, the next index is 0. The wait
            // comes before the swap, so the first frame shown is index + 1.
            index = (index + 1) % sprites.Count;
            imageActor.sprite = sprites[index];
        }
    }

    IEnumerator IEnumSpriteRoate()
    {
        Transform iTranSprite = imageActor.transform;
        // The angle is read once, so rotation continues from the starting angle and overwrites any
        // rotation set elsewhere while it runs.
        Vector3 point = iTranSprite.localEulerAngles;

        while (true)
        {
            yield return new WaitForSeconds(speed);
            point.z += 1f;
            iTranSprite.localEulerAngles = point;
        }
    }

    IEnumerator IEnumSpriteScale()
    {
        Transform iTranSprite = imageActor.transform;
        float iScale = 1f;
        while (true)
        {
            yield return new WaitForSeconds(speed);
            // PingPong over 0.1 gives a scale between 1.0 and 1.1 that follows the game clock.
            // Each tick samples it at an interval of speed seconds, so the pulse moves in steps.
            iScale = 1f + Mathf.PingPong(Time.time, 0.1f);
            iTranSprite.localScale = new Vector3(iScale, iScale, iScale);
        }
    }

    /// <summary>
    /// Cancle Current Action.
    /// </summary>
    public void StopAction()
    {
        if (ienumAnim != null)
        {
            StopCoroutine(ienumAnim);
            ienumAnim = null;
        }
    }

    public enum AnimType
    {
        SpriteAnim = 0,
        Rotation = 1,
        Scale = 2
    }
}
