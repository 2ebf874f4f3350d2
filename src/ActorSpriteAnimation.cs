using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Frame animation of an actor: each action has its own list of sprites (and optionally a list
/// for facing up), shown on sprActor one after another every ANIMATION_DEFAULT_SPEED seconds.
/// </summary>
public class ActorSpriteAnimation : MonoBehaviour
{
    /// <summary>
    /// The values run from 0 without gaps; debug printers cast plain ints to this enum.
    /// </summary>
    public enum ActionType
    {
        IDLE,
        MOVE,
        JUMP,
        FIGHT_SWORD,
        DIE,
        BUILD_BUILDING,
        FEED_THE_CHICKEN,
        CUT_TREE,
        HIT_SONE,
        WORK_IN_FIELD,
    }

    [Serializable]
    public class ActionSprite
    {
        public ActionType actionType;
        public List<Sprite> sprites;
        public List<Sprite> upSprites;      //面向上方時
    }

    /// <summary>
    /// Seconds per frame; fights and body bobbing are timed by it too.
    /// </summary>
    public static float ANIMATION_DEFAULT_SPEED = 0.1f;

    public SpriteRenderer sprActor;
    public List<ActionSprite> actionSprites;

    private ActionType action = ActionType.IDLE;
    private bool speedUp = false;
    private bool faceUp = false;
    private IEnumerator ienumPlay;

    /// <summary>
    /// _times below 1 loops until another action is played; otherwise the frames run that many
    /// times and the last frame stays.
    /// </summary>
    public void PlayAction(ActionType _action, int _times)
    {
        action = _action;
        if (ienumPlay != null)
        {
            StopCoroutine(ienumPlay);
        }
        ienumPlay = IEnumPlay(_times);
        StartCoroutine(ienumPlay);
    }

    IEnumerator IEnumPlay(int _times)
    {
        List<Sprite> frames = GetFrames(action);
        int frame = 0;
        int loop = 0;
        while (frames != null && frames.Count > 0)
        {
            sprActor.sprite = frames[frame];
            yield return new WaitForSeconds(speedUp ? ANIMATION_DEFAULT_SPEED * 0.5f : ANIMATION_DEFAULT_SPEED);
            frame++;
            if (frame >= frames.Count)
            {
                frame = 0;
                loop++;
                if (_times > 0 && loop >= _times)
                {
                    break;
                }
            }
        }
        ienumPlay = null;
    }

    List<Sprite> GetFrames(ActionType _action)
    {
        for (int i = 0; i < actionSprites.Count; i++)
        {
            if (actionSprites[i].actionType == _action)
            {
                if (faceUp && actionSprites[i].upSprites != null && actionSprites[i].upSprites.Count > 0)
                {
                    return actionSprites[i].upSprites;
                }
                return actionSprites[i].sprites;
            }
        }
        return null;
    }

    public ActionType GetAction()
    {
        return action;
    }

    public bool IsPlayMove()
    {
        return action == ActionType.MOVE;
    }

    public void Flip(bool _flip)
    {
        sprActor.flipX = _flip;
    }

    /// <summary>
    /// Takes effect from the next played action.
    /// </summary>
    public void SetFaceUp(bool _faceUp)
    {
        faceUp = _faceUp;
    }

    public void SetSpeedUp(bool _speedUp)
    {
        speedUp = _speedUp;
    }
}
