/*
 * Swaps the sprite shown by a SpriteRenderer or UI Image on the same object, either picking from
 * the item array by index or taking a sprite directly. The size-keeping variants rescale the
 * Image's sizeDelta or the transform's scale by the ratio between the old and new sprite rects.
 * LoopSprite cycles through item on a self-rescheduling Invoke until CancelLoop stops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteChooser : MonoBehaviour {


    /// <summary>
    /// Indexed by the ID arguments and by the loop; the inspector can resize it from the default
    /// five slots.
    /// </summary>
    public Sprite[] item = new Sprite[5];
    public int ID;

    Vector2 casheSize_2D;
    Vector3 casheSize_3D;

    Image theImage;
    SpriteRenderer SPR;

    void Awake()
    {
        if (this.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            casheSize_3D = this.gameObject.transform.localScale + Vector3.zero;
        }
        else if (this.gameObject.GetComponent<Image>() != null)
        {
            casheSize_2D = this.gameObject.GetComponent<RectTransform>().sizeDelta + Vector2.zero;
        }
    }

    /// <summary>
    /// SpriteRenderer wins when both components are present; an ID at or past item.Length only logs
    /// an error.
    /// </summary>
    public void ChangeSprite(int ID)
    {
        if (ID < item.Length)
        {
            if (this.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = item[ID];
            }
            else if (this.gameObject.GetComponent<Image>() != null)
            {
                this.gameObject.GetComponent<Image>().sprite = item[ID];
            }
            else
            {
                Debug.LogError(gameObject.name + " do not have Image or SpriteRenderer");
            }
        }
        else
        {
            Debug.LogError("The ID is not available! Item length = " + item.Length + " ,you are calling : " + ID + " , the gameObject name is : " + this.gameObject.name);
        }
    }

    /// <summary>
    /// The guard tests the ID field, not Sp, so Sp is applied only while that field is below
    /// item.Length. The Image path also resets to the sprite's native size; the SpriteRenderer path
    /// does not.
    /// </summary>
    public void ChangeSprite(Sprite Sp)
    {
        if (ID < item.Length)
        {
            if (this.gameObject.GetComponent<SpriteRenderer>() != null)
            {
                this.gameObject.GetComponent<SpriteRenderer>().sprite = Sp;
            }
            else if (this.gameObject.GetComponent<Image>() != null)
            {
                Image tempImage = this.gameObject.GetComponent<Image>();
                tempImage.sprite = Sp;
                tempImage.SetNativeSize();
            }
            else
            {
                Debug.LogError(gameObject.name + " do not have Image or SpriteRenderer");
            }
        }
        else
        {
            Debug.LogError("The ID is not available! Item length = " + item.Length + " ,you are calling : " + ID + " , the gameObject name is : " + this.gameObject.name);
        }
    }

    /// <summary>
    /// Scales sizeDelta by new over old sprite rect size so the frame follows the sprite's
    /// proportions. Example: old 100x50, new 200x50 and sizeDelta 80x40 give 160x40.
    /// </summary>
    public void ChangeSpriteWithSize_2D(int ID)
    {
        Sprite _s = item[ID];        
        Image im = this.gameObject.GetComponent<Image>();
        // With no current sprite the old one is taken to be the new one, making the ratio 1 and
        // leaving the size unchanged.
        Sprite _old = im.sprite != null ? im.sprite : _s;
        im.sprite = _s;
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();
        Vector2 temp = new Vector2(_s.rect.width / _old.rect.width, _s.rect.height / _old.rect.height);
        rt.sizeDelta = new Vector2(rt.sizeDelta.x * temp.x, rt.sizeDelta.y * temp.y);
    }

    /// <summary>
    /// Same as the int overload, but caches the Image in theImage on first use.
    /// </summary>
    public void ChangeSpriteWithSize_2D(Sprite _s)
    {
        if (theImage == null)
        {
            theImage = this.gameObject.GetComponent<Image>();
        }
        Image im = theImage;
        Sprite _old = im.sprite != null ? im.sprite : _s;
        im.sprite = _s;
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();
        Vector2 temp = new Vector2(_s.rect.width / _old.rect.width, _s.rect.height / _old.rect.height);
        rt.sizeDelta = new Vector2(rt.sizeDelta.x * temp.x, rt.sizeDelta.y * temp.y);
    }

    /// <summary>
    /// Scales localScale by old over new rect size, the inverse of the 2D variant. Old width 100,
    /// new width 200 and scale 1 give scale 0.5, so a SpriteRenderer with matching pixels per unit
    /// keeps its drawn width. The z scale is always set to 1.
    /// </summary>
    public void ChangeSpriteWithSize_3D(int ID)
    {
        Sprite _s = item[ID];
        SpriteRenderer SR = this.gameObject.GetComponent<SpriteRenderer>();
        Sprite _old = SR.sprite != null ? SR.sprite : _s;
        SR.sprite = _s;

        Vector3 Temp = transform.localScale + Vector3.zero;
        Vector3 _size = new Vector3(Temp.x * _old.rect.width / _s.rect.width, Temp.y * _old.rect.height / _s.rect.height, 1);
        transform.localScale = _size + Vector3.zero;
    }

    /// <summary>
    /// Static form of the sprite overload, applied to target instead of this object.
    /// </summary>
    static public void ChangeSpriteWithSize_3D(Sprite sourceSprite, GameObject target)
    {
        Sprite _s = sourceSprite;
        SpriteRenderer SR = target.GetComponent<SpriteRenderer>();
        Sprite _old = SR.sprite != null ? SR.sprite : _s;
        SR.sprite = _s;

        Vector3 Temp = target.transform.localScale + Vector3.zero;
        Vector3 _size = new Vector3(Temp.x * _old.rect.width / _s.rect.width, Temp.y * _old.rect.height / _s.rect.height, 1);
        target.transform.localScale = _size + Vector3.zero;
    }

    public void ChangeSpriteWithSize_3D(Sprite _s)
    {
        SpriteRenderer SR = this.gameObject.GetComponent<SpriteRenderer>();
        Sprite _old = SR.sprite != null ? SR.sprite : _s;
        SR.sprite = _s;

        Vector3 Temp = transform.localScale + Vector3.zero;
        Vector3 _size = new Vector3(Temp.x * _old.rect.width / _s.rect.width, Temp.y * _old.rect.height / _s.rect.height, 1);
        transform.localScale = _size + Vector3.zero;
    }

    /// <summary>
    /// Clears only the SpriteRenderer when both components exist.
    /// </summary>
    public void Clear()
    {
        if (this.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
        }
        else if (this.gameObject.GetComponent<Image>() != null)
        {
            this.gameObject.GetComponent<Image>().sprite = null;
        }
    }

    public int getLength()
    {
        return item.Length;
    }

    public SpriteRenderer GetSpriteRenderer()
    {
        return this.gameObject.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Returns null, without logging, when ID is at or past item.Length.
    /// </summary>
    public Sprite GetSprite(int ID)
    {
        if (ID < item.Length)
        {
            return item[ID];
        }
        return null;
    }

    float period = 1;

    /// <summary>
    /// Next item index for loopSprite. LoopSprite does not reset it, so a restarted loop resumes
    /// where it stopped.
    /// </summary>
    private int count = 0;

    public Sprite[] GetSpriteArray()
    {
        return item;
    }

    /// <summary>
    /// Caches both components, cancels any pending step so only one chain runs, and shows the first
    /// frame after one period rather than immediately.
    /// </summary>
    public void LoopSprite(float _period)
    {
        if (theImage == null)
        {
            theImage = this.GetComponent<Image>();
        }

        if(SPR == null)
        {
            SPR = this.GetComponent<SpriteRenderer>();
        }

        period = _period;
        if(IsInvoking("loopSprite"))
        {
            CancelInvoke("loopSprite");
        }
        Invoke("loopSprite", period);
    }

    /// <summary>
    /// Sets whichever cached components exist, advances count with wrap-around and then reschedules
    /// itself; with three items the frames go 0, 1, 2, 0.
    /// </summary>
    void loopSprite()
    {
        if(theImage != null)
        {
            theImage.sprite = item[count];
        }

        if(SPR != null)
        {
            SPR.sprite = item[count];
        }



        count++;
        count = (count >= item.Length) ? 0 : count;
        Invoke("loopSprite", period);
    }

    /// <summary>
    /// Stops the chain; the current frame and count stay as they are.
    /// </summary>
    public void CancelLoop()
    {
        if (IsInvoking("loopSprite"))
        {
            CancelInvoke("loopSprite");
        }
    }
}
