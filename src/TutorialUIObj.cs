/*
 * Stands in for a real UI element during the tutorial, holding a clone of that element and a
 * clickable rectangle. Each frame it moves itself onto the target transform and the rectangle onto
 * the target button. A click invokes the target button's onClick, or the first Button in the clone
 * when no target button is set, and then advances the tutorial by one step.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUIObj : MonoBehaviour 
{
    public Transform tranSelf;
    public Transform tranChild;

    public RectTransform rectButton;
    public Button btnClick;
    [Header("State")]
    public Transform tranGameObj;
    public Transform tranTarget;
    public Button btnTarget;

	void Start () 
    {
		
	}

    /// <summary>
    /// Runs every frame so the overlay stays aligned if the real element moves, skipping any target
    /// that is null.
    /// </summary>
    void Update()
    {
        if(tranTarget != null)
        {
            tranSelf.position = tranTarget.position;
        }
        if(btnTarget != null)
        {
            rectButton.position = btnTarget.transform.position;
        }
    }

    public void ButtonClick(Button _btn)
    {
        _btn = btnClick;
        // The argument is replaced by btnClick, so this branch runs whenever btnClick is assigned.
        if (_btn == true)
        {
            if (btnTarget != null)
            {
                btnTarget.onClick.Invoke();
                TutorialController.Instance().NextTutorialStep(1);
            }
            else
            {
                StaticHelper.DebugLog("Tutorial : Call Obj Button!!!");
                Button btn = GetCopyObjButton();
                // The tutorial step advances only when a button was found and invoked.
                if (btn != null)
                {
                    btn.onClick.Invoke();
                    TutorialController.Instance().NextTutorialStep(1);
                }
            }
        }
    }
    public void CopyGameObject(Transform _ui)
    {
        // The clone is reparented under tranChild and reset to the local origin with no rotation
        // and unit scale.
        GameObject obj = GameObject.Instantiate(_ui.gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.SetParent(tranChild);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        tranGameObj = obj.transform;
    }

    public void SetTarget(Transform _targer)
    {
        tranTarget = _targer;
    }

    public void SetButtonTarget(Button _targer)
    {
        if(_targer == null)
        {
            // A null button is still stored, and ButtonClick then uses the clone's button instead.
            Debug.Log("<color=red>Tutorial Button Is NULL !!!!</color>");
        }
        btnTarget = _targer;
    }

    public void SetSize(Vector2 _size)
    {
        rectButton.sizeDelta = _size;
    }

    public void SetSize_V3(Vector3 _size)
    {
        rectButton.sizeDelta = new Vector2(_size.x, _size.y);
    }

    [ContextMenu("GetCopyObjButton")]
    public Button GetCopyObjButton()
    {
       return tranGameObj.GetComponentInChildren<Button>();
    }
}
