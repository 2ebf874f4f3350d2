/*
 * Pulses and slowly spins a child transform while the component is enabled, and lets callers tint
 * a sprite. OnEnable starts one looping coroutine and OnDisable stops it. The stored enumerator
 * lets StopAction cancel exactly that loop.
 */
using UnityEngine;
using System.Collections;

public class LightBG3DUI : MonoBehaviour
{
    public Transform tranSelf;
    public Transform tranChild;
    public SpriteRenderer spriteLight;

    #region Setting

    [Header("Setting")]
    public float scaleSpeed = 1.0f;
    public float minVal = 0.5f;
    public float maxVal = 1.0f;

    #endregion

    IEnumerator ienumScale;

    #region SetEvent

    void OnEnable()
    {
        PlayAction();
    }

    void OnDisable()
    {
        StopAction();
    }

    #endregion

    /// <summary>
    /// color setting
    /// </summary>
    /// <param name="_color"></param>
    public void SetLightColor(Color _color)
    {
        spriteLight.color = _color;
    }

    #region ActionMethod

    [ContextMenu("PlayAction")]
    public void PlayAction()
    {
        StopAction();

        // PlayAction always stops the previous loop first, so repeated calls never stack two
        // loops.
        ienumScale = IEnumScale();
        StartCoroutine(ienumScale);
    }

    IEnumerator IEnumScale()
    {
        float fps = 0.03f, scaleValue = minVal, subValue = Mathf.Abs(maxVal - minVal);
        
        while (true)
        {
            // With minVal 0.5, maxVal 1.0 and scaleSpeed 1, at Time.time 0.75 PingPong returns
            // 0.25, giving a uniform scale of 0.75.
            scaleValue = minVal + Mathf.PingPong(Time.time * scaleSpeed, subValue);
            tranChild.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
            // Turns 0.3 degrees per step, about 10 degrees per second at the 0.03 second wait.
            tranChild.localEulerAngles = new Vector3(0, 0, tranChild.localEulerAngles.z - fps * 10f);
            yield return new WaitForSeconds(fps);
        }
    }

    public void StopAction()
    {
        if (ienumScale != null)
        {
            StopCoroutine(ienumScale);
            ienumScale = null;
        }
    }

    #endregion
}
