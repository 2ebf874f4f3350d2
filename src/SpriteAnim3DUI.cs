/*
 * Runs a frame-by-frame sprite animation or a blink on spriteRender through one coroutine kept in
 * ienumAnim. OnEnable starts it when autoPlay is set, looping if loop is true and otherwise
 * playing once. OnDisable stops it. PlayAction passes -1 for endless play and PlayOneTime passes 1
 * for a single pass. Each of them calls StopAction first, so only one coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteAnim3DUI : MonoBehaviour
{
	public enum AnimType
	{
		SpriteAnim,
		FadeInOut,
	}

	public SpriteRenderer spriteRender;
	public bool autoPlay;
	public List<Sprite> sprites;

	#region AnimType

	[Header("Setting")]
	public AnimType animType = AnimType.SpriteAnim;
	
	#endregion

	#region Sound

	[Header("Sound")]
	public SoundController.ClipIndex soundClip;
	public bool								playSound;
	#endregion
	
	#region State
	
	[Header("State")]
	public int					index;
	
	#endregion

	IEnumerator ienumAnim;
	float speed = 1;
	public bool loop = true;
	
	void Start()
	{
	}
	
	void OnEnable()
	{
		if(autoPlay)
		{
			if(loop)			PlayAction();
			else				PlayOneTime();
		}
	}
	void OnDisable()
	{
		StopAction();
	}

	#region Play

	[ContextMenu("PlayAction")]
	public void PlayAction()
	{
		StopAction();
		switch(animType)
		{
		case AnimType.SpriteAnim:			ienumAnim = IEnumSpriteAnim(-1);
			break;
		case AnimType.FadeInOut:			ienumAnim = IEnumFadeInAnim(-1);
			break;
		}
		StartCoroutine(ienumAnim);
	}
	public void PlayOneTime()
	{
		StopAction();
		switch(animType)
		{
		case AnimType.SpriteAnim:			ienumAnim = IEnumSpriteAnim(1);
			break;
		case AnimType.FadeInOut:			ienumAnim = IEnumFadeInAnim(1);
			break;
		}
		StartCoroutine(ienumAnim);
	}
	#endregion
	
	#region Loop Anim
	
	IEnumerator IEnumSpriteAnim(int _loop)
	{
		index = 0;
		// The whole cycle lasts one second, so 4 sprites give 0.25 seconds per frame. sprites must
		// not be empty, because the index arithmetic divides by its count.
		speed = 1f / sprites.Count;
		if(playSound)				SoundController.Instance().PlaySoundWithClip(soundClip, true);
		while(true)
		{
			// The index advances before a frame is drawn, so index 0 is skipped at the start. A
			// one-shot over 3 sprites shows frames 1 and 2, then rests on 0.
			if(_loop <= 0)		index = (index + 1) % sprites.Count;
			else
			{
				if(index + 1 >= sprites.Count)
				{		
					break;
				}
				++index;
			}
			spriteRender.sprite = sprites[index];
			yield return new WaitForSeconds(speed);
		}
		index = 0;
		spriteRender.sprite = sprites[index];
	}
	
	/// <summary>
	/// Blinks the renderer off and on, using speed for each half. speed is 1 at first, or 1/Count
	/// after a sprite run. A one-shot blinks sprites.Count times, for example 3 blinks for 3
	/// sprites.
	/// </summary>
	IEnumerator IEnumFadeInAnim(int _loop)
	{
		index = 0;
		while(true)
		{
			spriteRender.enabled = false;
			yield return new WaitForSeconds(speed);
			spriteRender.enabled = true;
			yield return new WaitForSeconds(speed);
			if(_loop <= 0)			++index;
			else
			{
				if(index + 1 >= sprites.Count)
				{		
					break;
				}
				++index;
			}
		}
		index = 0;
		spriteRender.enabled = true;
	}
	#endregion
	
	#region 액션멈춤
	public void StopAction()
	{
		if(ienumAnim != null)
		{
			StopCoroutine(ienumAnim);
			ienumAnim = null;
		}
		// FadeInOut leaves the renderer hidden after a stop, including the stop done at the start
		// of PlayAction, and the blink then turns it back on.
		switch(animType)
		{
		case AnimType.SpriteAnim:			spriteRender.sprite = sprites[0];
			break;
		case AnimType.FadeInOut:			spriteRender.enabled = false;
			break;
		}
	}
	#endregion

	public bool HadClickSound()
	{
		return playSound;
	}
	public SoundController.ClipIndex GetSoundClip()
	{
		return soundClip;
	}
}
