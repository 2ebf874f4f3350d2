/*
 * Switches two sprite renderers between a young and an adult sprite pair. For type GrowUp, Init
 * and Play show the childhood pair and Stop shows the adult pair. Each of these calls also pauses
 * tweens on this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BPetAnim : MonoBehaviour
{
	public enum SpriteAnimType
	{
		NULL,
		GrowUp
	}

	public Transform tranSelf;
	[Header("Sprite")]
	public List<SpriteRenderer> spriteObjs;
	public List<Sprite> childhoodSprites;
	public List<Sprite> adultSprites;
	public BPetAnim.SpriteAnimType sprAnimType;

	public void Init()
	{
		LeanTween.pause(this.tranSelf.gameObject);
		switch (this.sprAnimType)
		{
		case BPetAnim.SpriteAnimType.GrowUp:
			this.Cuted();
			break;
		}
	}

	[ContextMenu("Play")]
	public void Play()
	{
		LeanTween.pause(this.tranSelf.gameObject);
		switch (this.sprAnimType)
		{
		case BPetAnim.SpriteAnimType.GrowUp:
			this.Cuted();
			break;
		}
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
		LeanTween.pause(this.tranSelf.gameObject);
		switch (this.sprAnimType)
		{
		case BPetAnim.SpriteAnimType.GrowUp:
			this.Growed();
			break;
		}
	}

	public void Growed()
	{
		// Uses fixed indices 0 and 1, so spriteObjs and both sprite lists need at least two
		// entries each.
		this.spriteObjs[0].sprite = this.adultSprites[0];
		this.spriteObjs[1].sprite = this.adultSprites[1];
	}

	public void Cuted()
	{
		this.spriteObjs[0].sprite = this.childhoodSprites[0];
		this.spriteObjs[1].sprite = this.childhoodSprites[1];
	}
}
