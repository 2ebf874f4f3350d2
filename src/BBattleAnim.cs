/*
 * Drives a looping battle idle on a sprite group. The motions are a bob up and down, an optional
 * rotation swing, optional hit-color flashing and, depending on type, a snake body ripple or a
 * sprite-frame cycle. Play resets the child transform, starts the motion coroutine chosen by
 * sprAnimType and, if enabled, the color coroutine. Stop ends both and restores the rest pose and
 * white color. Each coroutine is kept in a field, so starting one first stops the old one.
 * Positions are recomputed from Time.time on every tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BBattleAnim : MonoBehaviour
{
	/// <summary>
	/// Picks which motion coroutine StartFighting runs. NULL and BETA both use the plain bob.
	/// </summary>
	public enum SpriteAnimType
	{
		NULL,
		BETA,
		SNAKE,
		ICE_KING
	}

	public Transform tranSelf;
	public Transform tranChild;
	[Header("Sprite")]
	public List<SpriteRenderer> sprMain;
	public Sprite[] sprites;
	[Header("AnimType")]
	public BBattleAnim.SpriteAnimType sprAnimType;
	[Header("MoveUpDown")]
	public float height = 0.1f;
	public Color hitColor = Color.red;
	[Header("Setting")]
	public float additionalTime;
	[Header("Rotation")]
	public bool canRotation;
	public Transform tranRoation;
	public float rotation;
	[Header("HitColor")]
	public bool canColorChange;
	[Header("SnakeAction")]
	public List<Transform> tranSnakeBody;
	/// <summary>
	/// Bob height for each snake body part, matched by index with tranSnakeBody. It needs at least
	/// as many entries as there are body parts.
	/// </summary>
	public List<float> snakeHeight;
	[Header("SpriteAnim")]
	public int sprAnimIndex;
	/// <summary>
	/// Handles of the running coroutines, null when idle, so the Stop methods can halt them.
	/// </summary>
	private IEnumerator ienumFinghing;
	private IEnumerator ienumColor;

	public void Init()
	{
		this.tranChild.localPosition = Vector3.zero;
		this.tranChild.localEulerAngles = Vector3.zero;
		this.tranChild.localScale = Vector3.one;
		this.sprAnimIndex = 0;
		if (this.tranRoation)
		{
			this.tranRoation.localEulerAngles = Vector3.zero;
		}
		this.SetColor(Color.white);
	}

	[ContextMenu("Play")]
	public void Play()
	{
		this.tranChild.localPosition = Vector3.zero;
		this.tranChild.localEulerAngles = Vector3.zero;
		this.tranChild.localScale = Vector3.one;
		switch (this.sprAnimType)
		{
		case BBattleAnim.SpriteAnimType.BETA:
			break;
		case BBattleAnim.SpriteAnimType.SNAKE:
			break;
		case BBattleAnim.SpriteAnimType.ICE_KING:
			// ICE_KING starts from its first frame, so sprites needs at least one entry.
			this.sprMain[0].sprite = this.sprites[0];
			break;
		}
		this.StartFighting(true);
		if (this.canColorChange)
		{
			this.StartColorChange();
		}
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
		this.StopFighting();
		this.StopColorChange();
		switch (this.sprAnimType)
		{
		case BBattleAnim.SpriteAnimType.BETA:
			break;
		case BBattleAnim.SpriteAnimType.SNAKE:
			break;
		case BBattleAnim.SpriteAnimType.ICE_KING:
			this.sprMain[0].sprite = this.sprites[0];
			break;
		}
	}

	public void StartFighting(bool _loop)
	{
		this.StopFighting();
		switch (this.sprAnimType)
		{
		case BBattleAnim.SpriteAnimType.BETA:
			this.ienumFinghing = this.IEnumFighting(_loop);
			break;
		case BBattleAnim.SpriteAnimType.SNAKE:
			this.ienumFinghing = this.IEnumFighting_Snake(_loop);
			break;
		case BBattleAnim.SpriteAnimType.ICE_KING:
			this.ienumFinghing = this.IEnumFighting_ICE_KING(_loop);
			break;
		default:
			this.ienumFinghing = this.IEnumFighting(_loop);
			break;
		}
		base.StartCoroutine(this.ienumFinghing);
	}

	public void StopFighting()
	{
		if (this.ienumFinghing != null)
		{
			base.StopCoroutine(this.ienumFinghing);
			this.ienumFinghing = null;
		}
		// Stopping resets the pose, so the object rests where it started instead of partway
		// through a bob.
		this.tranChild.localPosition = Vector3.zero;
		this.tranChild.localEulerAngles = Vector3.zero;
		this.tranChild.localScale = Vector3.one;
		if (this.tranRoation)
		{
			this.tranRoation.localEulerAngles = Vector3.zero;
		}
		switch (this.sprAnimType)
		{
		case BBattleAnim.SpriteAnimType.BETA:
			break;
		case BBattleAnim.SpriteAnimType.SNAKE:
			// Snake body parts are also returned to their local origin.
			for (int i = 0; i < this.tranSnakeBody.Count; i++)
			{
				this.tranSnakeBody[i].localPosition = Vector3.zero;
			}
			break;
		case BBattleAnim.SpriteAnimType.ICE_KING:
			this.sprMain[0].sprite = this.sprites[0];
			break;
		}
	}

	private IEnumerator IEnumFighting(bool _loop)
	{
		while (true)
		{
			// PingPong moves y from 0 up to height and back at one unit per second. For example,
			// height 0.1 gives a 0.2 s up-and-down cycle.
			this.tranChild.localPosition = new Vector3(0f, Mathf.PingPong(Time.time + this.additionalTime, this.height), 0f);
			if (this.canRotation)
			{
				// Rotation swings between 0 and `rotation` degrees on z. A full swing out and back
				// takes 2 seconds, since PingPong runs over a length of 1.
				this.tranRoation.localEulerAngles = new Vector3(0f, 0f, this.rotation * Mathf.PingPong(Time.time + this.additionalTime, 1f));
			}
			// Ticks at ANIMATION_DEFAULT_SPEED instead of every frame, so the motion advances in
			// steps of that interval.
			yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
		}
		yield break;
	}

	private IEnumerator IEnumFighting_Snake(bool _loop)
	{
		while (true)
		{
			this.tranChild.localPosition = new Vector3(0f, Mathf.PingPong(Time.time + this.additionalTime, this.height), 0f);
			if (this.canRotation)
			{
				this.tranRoation.localEulerAngles = new Vector3(0f, 0f, this.rotation * Mathf.PingPong(Time.time + this.additionalTime, 1f));
			}
			for (int i = 0; i < this.tranSnakeBody.Count; i++)
			{
				// The parts share one clock but each turns back at its own height. For example,
				// parts with 0.05 and 0.1 rise together until the first one reverses at 0.05,
				// which makes the body ripple.
				this.tranSnakeBody[i].localPosition = new Vector3(0f, Mathf.PingPong(Time.time + this.additionalTime, this.snakeHeight[i]), 0f);
			}
			yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
		}
		yield break;
	}

	private IEnumerator IEnumFighting_ICE_KING(bool _loop)
	{
		// The frame counter restarts here, so the first NexSprite call shows frame 1. Frame 0 was
		// already set by Play.
		this.sprAnimIndex = 0;
		while (true)
		{
			if (this.canRotation)
			{
				this.tranRoation.localEulerAngles = new Vector3(0f, 0f, this.rotation * Mathf.PingPong(Time.time + this.additionalTime, 1f));
			}
			this.NexSprite();
			yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
		}
		yield break;
	}

	public void StartColorChange()
	{
		this.StopColorChange();
		this.ienumColor = this.IEnumColor();
		base.StartCoroutine(this.ienumColor);
	}

	public void StopColorChange()
	{
		if (this.ienumColor != null)
		{
			base.StopCoroutine(this.ienumColor);
			this.ienumColor = null;
		}
		// Stopping always leaves the sprites white, even if it happens during the hit-color half
		// of a flash.
		this.SetColor(Color.white);
	}

	private IEnumerator IEnumColor()
	{
		while (true)
		{
			// One flash cycle is the hit color followed by white, each held for
			// ANIMATION_DEFAULT_SPEED.
			this.SetColor(this.hitColor);
			yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
			this.SetColor(Color.white);
			yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
		}
		yield break;
	}

	public void SetColor(Color _color)
	{
		for (int i = 0; i < this.sprMain.Count; i++)
		{
			this.sprMain[i].color = _color;
		}
	}

	public void NexSprite()
	{
		// The index wraps around: with 3 sprites it runs 1, 2, 0, 1. Only the first renderer in
		// sprMain changes frame.
		this.sprAnimIndex = (this.sprAnimIndex + 1) % this.sprites.Length;
		this.sprMain[0].sprite = this.sprites[this.sprAnimIndex];
	}

	public void SetSprite(int _index)
	{
		// There is no range check, so _index must lie within sprites.
		this.sprMain[0].sprite = this.sprites[_index];
	}
}
