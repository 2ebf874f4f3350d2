/*
 * Switches a group of child objects between a seed stage and a grown stage. SearchALLSprite fills
 * the two lists first: children active at that moment become seeds and inactive ones become grown
 * objects. Init and Play pause LeanTween tweens on tranSelf and show the seeds. Stop pauses them
 * and shows the grown set. All three do this only when sprAnimType is Field; with NULL the objects
 * keep their current state.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGrowAnim : MonoBehaviour
{
	public enum SpriteAnimType
	{
		NULL,
		Field,
	}
	
	public Transform tranSelf;
	
	[Header("Sprite")]
	public List<Transform> seedObjs;
	public List<Transform> growedObjs;
	public SpriteAnimType sprAnimType;
	
	#region Search

	[ContextMenu("SearchALLSprite")]
	public void SearchALLSprite()
	{
		seedObjs = new List<Transform>();
		growedObjs = new List<Transform>();
		
		// Passing true includes inactive descendants at any depth, and the root is skipped so
		// Growed or Cuted never hide it. Sorting uses each object's own activeSelf, not whether it
		// is active in the hierarchy.
		Transform[] transforms = GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < transforms.Length; ++i)
		{
			if(transforms[i] == transform)				continue;
			if(transforms[i].gameObject.activeSelf)		seedObjs.Add(transforms[i]);
			else										growedObjs.Add(transforms[i]);
		}
	}
	#endregion
	
	#region Init
	
	public void Init()
	{
		LeanTween.pause(tranSelf.gameObject);
		
		switch(sprAnimType)
		{
		case SpriteAnimType.Field:		Cuted();
			break;
		}
	}
	
	#endregion
	
	#region Play
	
	[ContextMenu("Play")]
	public void Play()
	{
		LeanTween.pause(tranSelf.gameObject);
		
		switch(sprAnimType)
		{
		case SpriteAnimType.Field:		Cuted();
			break;
		}
	}
	#endregion
	
	#region Stop
	
	[ContextMenu("Stop")]
	public void Stop()
	{
		LeanTween.pause(tranSelf.gameObject);
		
		switch(sprAnimType)
		{
		case SpriteAnimType.Field:		Growed();
		break;
		}
	}
	#endregion
	
	#region ActiveObj
	
	public void Growed()
	{
		for(int i = 0; i < seedObjs.Count; ++i)		seedObjs[i].gameObject.SetActive(false);
		for(int i = 0; i < growedObjs.Count; ++i)	growedObjs[i].gameObject.SetActive(true);
	}
	public void Cuted()
	{
		for(int i = 0; i < seedObjs.Count; ++i)		seedObjs[i].gameObject.SetActive(true);
		for(int i = 0; i < growedObjs.Count; ++i)	growedObjs[i].gameObject.SetActive(false);
	}
	#endregion
}
