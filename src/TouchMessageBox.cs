/*
 * Shows a small message box at the pointer position and spawns tip popups. Show sets the text,
 * optional icon and position before activating the box. AddTilpBox and AddTilpItemBox each play
 * the error sound, clone a prefab under the tip layer and hand the point and message to its
 * TilpObj.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchMessageBox : MonoBehaviour
{
    [Header("ItemNameBox")]
    public Transform tranSelf;
    public Transform tranChild;
    public MainFont txtMsg;
    public Transform tranImg;
    public UnityEngine.UI.Image imgIcon;

    [Header("TilpBox")]
    public Transform tranTilpLayer;  
    public GameObject tilpObj;
    public GameObject tilpItemObj;

	private void Start ()
    {
        
	}

    public void Init()
    {

    }

    public void Show(bool _show, string _msg = "", Sprite _sprite = null)
    {
        if (_show)
        {
            txtMsg.SetText(_msg);
            // The child is placed at the mouse's screen position with z forced to 0. Hiding leaves
            // the text and icon untouched.
            Vector3 mouseScreenPos = Input.mousePosition;
            mouseScreenPos.z = 0f;
            tranChild.position = mouseScreenPos;

            // Without a sprite the icon holder is hidden; with one, the image is resized to the
            // sprite's own size.
            if (_sprite != null)
            {
                tranImg.gameObject.SetActive(true);
                imgIcon.sprite = _sprite;
                imgIcon.SetNativeSize();
            }
            else
            {
                tranImg.gameObject.SetActive(false);
            }
        }
        tranSelf.gameObject.SetActive(_show);
    }

    public void Hold()
    {
        tranSelf.gameObject.SetActive(false);
    }

    public void CallHold()
    {
        if (IsShow())
        {
            Show(false);
        }
    }

    public void AddTilpBox(Transform _point, string _msg)
    {
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Error, true);

        GameObject obj = Instantiate(tilpObj, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.name = string.Format("{0}", "_Tilp");
        // Local position, rotation and scale are reset after parenting so every tip starts at the
        // layer's origin. The prefab needs a TilpObj component, which receives the point and
        // message.
        obj.transform.SetParent(tranTilpLayer);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);

        TilpObj newChilds = obj.GetComponent<TilpObj>();
        newChilds.Init(_point, _msg);
    }

    /// <summary>
    /// Works like AddTilpBox with the item prefab, and also passes the resource type to TilpObj.
    /// </summary>
    public void AddTilpItemBox(Transform _point, string _msg, int _resType)
    {
        SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Error, true);
        
        GameObject obj = Instantiate(tilpItemObj, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.name = string.Format("{0}", "_TilpItem");
        obj.transform.SetParent(tranTilpLayer);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);

        TilpObj newChilds = obj.GetComponent<TilpObj>();
        newChilds.Init(_point, _msg, _resType);
    }

    //Base
    public bool IsShow()
    {
        return tranSelf.gameObject.activeSelf;
    }
}
