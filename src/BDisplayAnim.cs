/*
 * Shows or hides a set of child objects as a display effect. SearchALLSprite, run from the editor,
 * fills the list with every descendant that is inactive at that moment. For type SHOW, Play
 * activates these objects, while Init and Stop deactivate them. With NULL, the methods only pause
 * tweens.
 */
using System.Collections.Generic;
using UnityEngine;

public class BDisplayAnim : MonoBehaviour
{
	public enum SpriteAnimType
	{
		NULL,
		SHOW
	}

	public Transform tranSelf;
	[Header("Child")]
	public List<Transform> objs;
	public BDisplayAnim.SpriteAnimType sprAnimType;

	[ContextMenu("SearchALLSprite")]
	public void SearchALLSprite()
	{
		this.objs = new List<Transform>();
		Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Skips this object's own transform, which GetComponentsInChildren also returns.
			if (!(componentsInChildren[i] == base.transform))
			{
				// Only objects that are inactive at search time are collected, so objects already
				// visible are left alone by Play and Stop.
				if (!componentsInChildren[i].gameObject.activeSelf)
				{
					this.objs.Add(componentsInChildren[i]);
				}
			}
		}
	}

	public void Init()
	{
		LeanTween.pause(this.tranSelf.gameObject);
		switch (this.sprAnimType)
		{
		case BDisplayAnim.SpriteAnimType.SHOW:
			this.HoldObj();
			break;
		}
	}

	[ContextMenu("Play")]
	public void Play()
	{
		LeanTween.pause(this.tranSelf.gameObject);
		switch (this.sprAnimType)
		{
		case BDisplayAnim.SpriteAnimType.SHOW:
			this.ShowObj();
			break;
		}
	}

	[ContextMenu("Stop")]
	public void Stop()
	{
		LeanTween.pause(this.tranSelf.gameObject);
		switch (this.sprAnimType)
		{
		case BDisplayAnim.SpriteAnimType.SHOW:
			this.HoldObj();
			break;
		}
	}

	public void ShowObj()
	{
		for (int i = 0; i < this.objs.Count; i++)
		{
			this.objs[i].gameObject.SetActive(true);
		}
	}

	public void HoldObj()
	{
		for (int i = 0; i < this.objs.Count; i++)
		{
			this.objs[i].gameObject.SetActive(false);
		}
	}
}
