/*
 * Pops tranChild from minSize to maxSize over 0.2 seconds with LeanTween whenever the object is
 * enabled and autoPlay is set. Disabling the object resets the child's scale to one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScaleOnce3DUI : MonoBehaviour
{
	public Transform			tranSelf;
	public Transform			tranChild;
	[Header("Scale")]
	public float				minSize;
	public float				maxSize = 1;
	public float				speed = 0.03f;
	public float				updateTime = 0.03f;
	IEnumerator		ienumScale;

	#region Auto play
	
	[Space(5)]
	public bool autoPlay = true;
	
	void OnEnable()
	{
		if(autoPlay)			PlayAction();
	}
	
	void OnDisable()
	{
		StopAction();
	}

	#endregion

	#region 액션실행 & 멈춤

	public void PlayAction()
	{
		// Cancelling earlier tweens lets a re-enable restart the pop from minSize instead of
		// blending into a half-finished tween.
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);

		tranChild.localScale = new Vector3(minSize, minSize, minSize);
		LeanTween.scale(tranChild.gameObject,
		                new Vector3(maxSize, maxSize, maxSize),
		                0.2f).setOnComplete(()=>
		                {
			// Forcing the exact final scale removes any rounding left by the tween.
			tranChild.transform.localScale = new Vector3(maxSize, maxSize, maxSize);
		});
	}

	/// <summary>
	/// Grows by speed each updateTime and may overshoot. From 0 in 0.03 steps it passes 1 after
	/// about 34 updates, and the last line snaps it back to maxSize.
	/// </summary>
	IEnumerator IEnumScale()
	{
		float scaleValue = minSize;
		while(true)
		{
			tranChild.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
			if(scaleValue >= maxSize)		break;
			scaleValue += speed;
			yield return new WaitForSeconds(updateTime);
		}
		tranChild.localScale = new Vector3(maxSize, maxSize, maxSize);
	}

	public void StopAction()
	{
		if(ienumScale != null)
		{
			StopCoroutine(ienumScale);
			ienumScale = null;
		}
		// The scale is reset to one, not to maxSize.
		tranChild.localScale = Vector3.one;
	}
	#endregion
	
	public bool IsActive()
	{
		return tranSelf.gameObject.activeSelf;
	}
}
