/*
 * Drives tranChild back and forth between the local positions of tranStart and tranEnd with
 * LeanTween. For TubCar it also switches sprMain between sprites[0] and sprites[1]. Play resets
 * the child to the start and calls Move(true), which chains an outward tween, a return tween and
 * then itself, each lasting one second. Stop clears the chain and tweens the child back to the
 * start. StartMove is a separate coroutine path that sets the position from Time.time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BMoveAnim : MonoBehaviour
{
	public enum SpriteAnimType
	{
		NULL,
		TubCar,
	}
	
	[Header("Layer")]
	public Transform tranSelf;
	public Transform tranChild; 
	
	[Header("Sprite")]
	public SpriteRenderer sprMain;
	public Sprite[] sprites;
	public SpriteAnimType sprAnimType = SpriteAnimType.NULL;
	
	[Header("MovePoint")]
	public Transform tranStart;
	public Transform tranEnd;
	IEnumerator ienumMover;

	#region Init

	public void Init()
	{
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);
		tranChild.localPosition = tranStart.localPosition;
	}
	#endregion
	
	#region Play
	
	[ContextMenu("Play")]
	public void Play()
	{
		// Pausing and cancelling first clears any chain left by an earlier Move, so only one round
		// trip runs at a time.
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);
		tranChild.localPosition = tranStart.localPosition;

		switch(sprAnimType)
		{
		// TubCar needs at least two sprites: index 0 is shown on the way out and at rest, and
		// index 1 on the way back.
		case SpriteAnimType.TubCar:		sprMain.sprite = sprites[0];		
			break;
		}

		Move(true);
	}
	#endregion
	
	#region Stop
	
	[ContextMenu("Stop")]
	public void Stop()
	{
		LeanTween.pause(tranChild.gameObject);
		LeanTween.cancel(tranChild.gameObject);
		
		LeanTween.moveLocal(tranChild.gameObject, tranStart.localPosition, 1f).setOnComplete(()=>
		{
			tranChild.localPosition = tranStart.localPosition;
			
			switch(sprAnimType)
			{
			case SpriteAnimType.TubCar:		sprMain.sprite = sprites[0];		
				break;
			}

		});
	}
	#endregion

	#region Move

	public void Move(bool _loop)
	{
		LeanTween.moveLocal(tranChild.gameObject, tranEnd.localPosition, 1f).setOnComplete(()=>
		{
			switch(sprAnimType)
			{
			case SpriteAnimType.TubCar:		sprMain.sprite = sprites[1];		
				break;
			}

			// With _loop false the chain ends after one round trip, back at tranStart.
			LeanTween.moveLocal(tranChild.gameObject, tranStart.localPosition, 1f).setOnComplete(()=>
			{
				switch(sprAnimType)
				{
				case SpriteAnimType.TubCar:		sprMain.sprite = sprites[0];		
					break;
				}
				
				if(_loop)
				{
					Move(_loop);
				}
			});
		});
	}
	#endregion

	#region Move Ver 2

	public void StartMove(bool _loop)
	{
		// The previous coroutine is stopped so that only one mover writes the position.
		if(ienumMover != null)
		{
			StopCoroutine(ienumMover);
			ienumMover = null;
		}
		ienumMover = IEnumMove(_loop);
		StartCoroutine(ienumMover);
	}
	IEnumerator IEnumMove(bool _loop)
	{
		while(true)
		{
			// Each axis ping-pongs between 0 and tranEnd's value and ignores tranStart. For
			// example, an x of 2 goes 0→2→0 every 4 seconds.
			tranChild.localPosition = new Vector3(Mathf.PingPong(Time.time, tranEnd.localPosition.x), Mathf.PingPong(Time.time, tranEnd.localPosition.y), Mathf.PingPong(Time.time, tranEnd.localPosition.z));
			yield return new WaitForSeconds(0.03f);
		}
	}
	#endregion
}
