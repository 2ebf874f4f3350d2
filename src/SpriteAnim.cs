/*
 * Holds a sprite list and a cursor that either advances cyclically or jumps to a clamped index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class SpriteAnim
{
    public List<Sprite> sprites;
    public int index;
    public SpriteAnim()
    {
    }

    public Sprite GetSprite(int _index)
    {
        if (_index == -1)
        {
            return GetSprite();
        }
        else
        {
            // Out-of-range requests clamp: with 4 sprites, 7 gives index 3 and -5 gives index 0.
            index = Mathf.Max(0,Mathf.Min(sprites.Count - 1, _index));
            return sprites[index];
        }

    }

    public Sprite GetSprite()
    {
        // Wraps from the last sprite to the first; an empty list makes the modulo throw.
        index = (index + 1) % sprites.Count;
        return sprites[index];
    }

    public int GetIndex()
    {
        return index;
    }
}
