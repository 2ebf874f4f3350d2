/*
 * Pulses a UI element's scale in a loop, and can also tint its image, while the element is active.
 * OnEnable starts the loop when autoPlay is set and OnDisable stops it. StopAction resets the
 * scale to one each time it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Scale3DUI : MonoBehaviour
{
    public Transform            tranSelf;
    public Transform            tranChild;

    [Header("Scale")]
    public float                minSize         = 0.9f;
    public float                maxSize         = 1.2f;
    public float                speed           = 0.03f;
    public float                updateTime      = 0.03f;

    [Space(5)]
    public bool                 autoPlay        = true;

    [Header("Color")]
    public bool                 colorChange;
    public Image                imgBox;

    private IEnumerator         ienumScale;

    private void OnEnable()
    {
        if (autoPlay)
        {
            PlayAction();
        }
    }

    private void OnDisable()
    {
        StopAction();
    }

    public void PlayAction()
    {
        // Restarting through StopAction keeps a single coroutine; nothing starts while tranSelf is
        // inactive.
        StopAction();
        if (IsActive())
        {
            ienumScale = IEnumScale();
            StartCoroutine(ienumScale);
        }
    }

    private IEnumerator IEnumScale()
    {
        // Scale moves between minSize and maxSize driven by Time.time: with the defaults, 0.9 +
        // PingPong(t × 0.03, 0.3) takes ten seconds per sweep. Each pass applies the value
        // computed on the pass before.
        float scaleValue        = minSize + Mathf.PingPong(Time.time * speed, maxSize - minSize);
        while (true)
        {
            tranChild.localScale= new Vector3(scaleValue, scaleValue, scaleValue);

            scaleValue          = minSize + Mathf.PingPong(Time.time * speed, maxSize - minSize);

            if (colorChange)
            {
                // The tint moves between 0.8 and 1.0 grey, 0.2 s per sweep, regardless of speed.
                float iColorVal         = 0.8f + Mathf.PingPong(Time.time, 0.2f);
                imgBox.color            = new Color(iColorVal, iColorVal, iColorVal);
            }

            yield return new WaitForSeconds(updateTime);
        }
    }

    public void StopAction()
    {
        if (ienumScale != null)
        {
            StopCoroutine(ienumScale);
            ienumScale              = null;
        }
        tranChild.localScale        = Vector3.one;
    }

    public bool IsActive()
    {
        return tranSelf.gameObject.activeSelf;
    }
}
