/*
 * Cycles through a list of sprite objects so that only one is visible at a time, advancing on a
 * coroutine every `speed` seconds. Init, Play and Stop all reset the visible frame to index 0.
 * Play then restarts the stepping coroutine, while Stop only halts it. The running coroutine is
 * kept in one field, so any start first stops the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BActiveAnim : MonoBehaviour
{
	[Header("Layer")]
	public Transform tranSelf;
	public Transform tranChild;
	[Header("Sprite")]
	public List<SpriteRenderer> sprites;
	[Header("State")]
	public int spriteIndex;
	/// <summary>
	/// Handle to the running frame coroutine. It is null when none runs, which lets StopActive skip
	/// stopping.
	/// </summary>
	private IEnumerator ienumActive;
	[Header("Setting")]
	public float speed = 0.1f;
	public bool isLoop = true;

	public void Init()
	{
		LeanTween.pause(this.tranChild.gameObject);
		this.spriteIndex = 0;
		for (int i = 0; i < this.sprites.Count; i++)
		{
			this.sprites[i].gameObject.SetActive(i == this.spriteIndex);
		}
	}

	[ContextMenu("Play")]
	public void Play()
	{
		this.StopActive();
		this.spriteIndex = 0;
		for (int i = 0; i < this.sprites.Count; i++)
		{
			this.sprites[i].gameObject.SetActive(i == this.spriteIndex);
		}
		this.StartActive();
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
		this.StopActive();
		this.spriteIndex = 0;
		for (int i = 0; i < this.sprites.Count; i++)
		{
			this.sprites[i].gameObject.SetActive(i == this.spriteIndex);
		}
	}

	public void StartActive()
	{
		this.StopActive();
		this.ienumActive = this.IEnumActive();
		base.StartCoroutine(this.ienumActive);
	}

	public void StopActive()
	{
		if (this.ienumActive != null)
		{
			base.StopCoroutine(this.ienumActive);
			this.ienumActive = null;
		}
	}

	private IEnumerator IEnumActive()
	{
		while (true)
		{
			// With looping off, the loop ends once the last frame is showing. For example, with 4
			// sprites it stops after showing index 3 instead of wrapping back to 0.
			if (!this.isLoop && this.spriteIndex + 1 >= this.sprites.Count)
			{
				break;
			}
			this.sprites[this.spriteIndex].gameObject.SetActive(false);
			this.spriteIndex = (this.spriteIndex + 1) % this.sprites.Count;
			this.sprites[this.spriteIndex].gameObject.SetActive(true);
			yield return new WaitForSeconds(this.speed);
		}
		yield return null;
		yield break;
	}
}
