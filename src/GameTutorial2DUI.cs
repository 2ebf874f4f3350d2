/*
 * Runs the tutorial overlay: background masks, a pointing finger forwarded to TutorialFinger, a
 * message box whose actor image is picked by the Anim enum, and welcome and farewell boxes that
 * slide in and out with LeanTween. AddTutorialUI places a TutorialUIObj on the UI layer for a real
 * interface element, cloning its look and following its position so it can be highlighted above
 * the masks. Each box is activated before its opening tween and deactivated only in the completion
 * callback of its closing tween. Closing the welcome box through CloseWelcomeBox also starts the
 * tutorial in TutorialController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTutorial2DUI : MonoBehaviour 
{
    [Header("UI")]
    public Transform tranSelf;
    public Transform tranMask;
    public Transform tranMask2;
    public Transform tranUILayer;

    [Header("WelcomeBox")]
    public Transform tranWelcome;
    public RectTransform tranWelcomeChild;
    public MainFont txtWelcome;
    public MainFont txtTipContinue;
    public Button btnWelcome;

    [Header("ByeByeBox")]
    public Transform tranByeBye;
    public RectTransform tranByeChild;
    public MainFont txtByeBye;
    public MainFont txtTipClose;
    public Button btnByeBye;

    [Header("State")]
    public TutorialFinger tutorialFinger;
    /// <summary>
    /// Overlay objects created by AddTutorialUI and destroyed together by ClearALLUIObj.
    /// </summary>
    public List<Transform> uiObjs;

    [Header("MessageBox")]
    public Transform tranMsgBox;
    public RectTransform tranMsgBoxChild;
    /// <summary>
    /// Actor images indexed by the Anim values, of which SetAnim keeps at most one active.
    /// </summary>
    public List<Transform> tranActors;
    public MainFont txtMsg;

    [Header("UIObj")]
    public GameObject uiObj;
	void Start () 
    {
		
	}

    /// <summary>
    /// Values double as indices into tranActors, and NULL (-1) matches no index.
    /// </summary>
    public enum Anim
    {
        NULL = -1,
        Actor1 = 0, 
        Actor2 = 1, 
        Actor3 = 2,
        Floor1 = 3, 
        Floor2 = 4,
        Tree1 = 5, 
        Tree2 = 6,
        Field1 = 7,
        Field2 = 8,
        House1 = 9,
        Item1 = 10,
        Item2 = 11,
    }

    /// <summary>
    /// Sets only the two tip lines; the main welcome and farewell texts are filled when each box
    /// opens.
    /// </summary>
    public void Init()
    {
        txtTipContinue.SetText(GameText.getInstance().GetMessage(42));
        txtTipClose.SetText(GameText.getInstance().GetMessage(41));
    }

    /// <summary>
    /// Only the welcome button is handled here. Unlike CloseWelcomeBox, this closes the box without
    /// a sound and without starting the tutorial.
    /// </summary>
    public void ButtonClick(Button _btn)
    {
        if (_btn == btnWelcome)
        {
            ShowWelcomeBox(false);
        }
    }

    #region UI發光
    public void ShowBGMask(bool _show)
    {
        tranMask.gameObject.SetActive(_show);
    }

    public void ShowBGMask2(bool _show)
    {
        tranMask2.gameObject.SetActive(_show);
    }

    public void ShowFinger(bool _show)
    {
        tutorialFinger.ShowFinger(_show);
    }

    public void SetFingerTarget(Transform _target)
    {
        tutorialFinger.SetTarget(_target);
    }

    public void SetFingerPoint(Vector3 _point)
    {
        tutorialFinger.SetFingerPoint(_point);
    }

    public void SetFinger_LocalPoint(Vector3 _point)
    {
        tutorialFinger.SetFinger_LocalPoint(_point);
    }

    /// <summary>
    /// ContextMenu entries let the finger direction be set from the component's menu in the Unity
    /// editor.
    /// </summary>
    [ContextMenu("SetFingerState_LeftTop")]
    public void SetFingerState_LeftTop()
    {
        SetFingerState(TutorialFinger.FingerState.LeftTop);
    }

    [ContextMenu("SetFingerState_RightTop")]
    public void SetFingerState_RightTop()
    {
        SetFingerState(TutorialFinger.FingerState.RightTop);
    }

    [ContextMenu("SetFingerState_LeftDown")]
    public void SetFingerState_LeftDown()
    {
        SetFingerState(TutorialFinger.FingerState.LeftDown);
    }

    [ContextMenu("SetFingerState_RightDown")]
    public void SetFingerState_RightDown()
    {
        SetFingerState(TutorialFinger.FingerState.RightDown);
    }

    public void SetFingerState(TutorialFinger.FingerState _fingerState)
    {
        tutorialFinger.SetFingerState(_fingerState);
    }

    public void SetFingerMessage(string _msg)
    {
        tutorialFinger.SetMessage(_msg);
    }
#endregion

    /// <summary>
    /// Message text passes through the new-line formatter before display.
    /// </summary>
    public void SetMessage(string _msg)
    {
        txtMsg.SetText(GameText.getInstance().GetStringNewLineFormat(_msg));
    }

    /// <summary>
    /// Shows only the actor whose list index equals the enum value: Actor3 (2) activates
    /// tranActors[2] and hides the rest. NULL, or a value past the end of the list, hides all of
    /// them.
    /// </summary>
    public void SetAnim(Anim _Anim)
    {
        int index = (int)_Anim;
        for (int i = 0; i < tranActors.Count; i++)
        {
            tranActors[i].gameObject.SetActive(index == i);
        }
    }

    /// <summary>
    /// Instant hide with no animation, also used as the final step of CloseMsgBoxAnim.
    /// </summary>
    public void CloseMessageBox()
    {
        tranMsgBox.gameObject.SetActive(false);
    }

    #region WelcomeBox
    [ContextMenu("Test_ShowWelcomeBox")]
    public void Test_ShowWelcomeBox()
    {
        ShowWelcomeBox(true);
    }
    
    public void ShowWelcomeBox(bool _show)
    {
        if (_show)
        {
            // The text is refreshed each time the box opens, before its slide-in starts.
            txtWelcome.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetActorMessage(8)));
            tranWelcome.gameObject.SetActive(true);
            ShowWelcomeAnimation();
        }
        else
        {
            HoldWelcomeAnimation();
        }
    }

    /// <summary>
    /// Close path for the welcome box that plays the button sound and starts the tutorial, which
    /// begins while the box is still sliding out.
    /// </summary>
    public void CloseWelcomeBox()
    {
        SoundController.Instance().PlayButtonSound();
        ShowWelcomeBox(false);
        TutorialController.Instance().StartTutorial(false);
    }
    #endregion

    #region ByeByeBox
    [ContextMenu("Test_ShowByeByeBox")]
    public void Test_ShowByeByeBox()
    {
        ShowByeByeBox(true);
    }

    public void ShowByeByeBox(bool _show)
    {
        if (_show)
        {
            txtByeBye.SetText(GameText.getInstance().GetStringNewLineFormat(GameText.getInstance().GetActorMessage(9)));
            tranByeBye.gameObject.SetActive(true);
            ShowByeByeAnimation();
        }
        else
        {
            HoldByeByeAnimation();
        }
    }

    /// <summary>
    /// Closes the farewell box with a sound; unlike the welcome box, it starts nothing else.
    /// </summary>
    public void CloseByeByeBox()
    {
        SoundController.Instance().PlayButtonSound();
        ShowByeByeBox(false);
    }
    #endregion

    /// <summary>
    /// Opening activates the box first so the tween is visible, while closing leaves it active
    /// until the close tween finishes.
    /// </summary>
    public void ShowMessageBox(bool _show)
    {
        if (_show)
        {
            tranMsgBox.gameObject.SetActive(true);
            PlayMsgBoxAnim();
        }
        else
        {
            CloseMsgBoxAnim();
        }
    }

    #region MsgBox Anim

    #region PageBox Anim
    [ContextMenu("PlayMsgBoxAnim")]
    public void PlayMsgBoxAnim()
    {
        // Pausing and cancelling any running tween on the child first stops an unfinished open or
        // close from overwriting this one.
        LeanTween.pause(tranMsgBoxChild.gameObject);
        LeanTween.cancel(tranMsgBoxChild.gameObject);
        const float time = 0.5f;
        // Slides the box up from Y -200 to 0 over half a second, and the completion handler pins
        // it exactly at 0.
        LeanTween.value(tranMsgBoxChild.gameObject, MoveCanvasRenderer, -200f, 0f, time).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() => {
                tranMsgBoxChild.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            });
    }

    [ContextMenu("CloseMsgBoxAnim")]
    public void CloseMsgBoxAnim()
    {
        LeanTween.pause(tranMsgBoxChild.gameObject);
        LeanTween.cancel(tranMsgBoxChild.gameObject);
        const float time = 0.25f;
        // Closes in 0.25 s, twice as fast as it opens, and then deactivates the message box.
        LeanTween.value(tranMsgBoxChild.gameObject, MoveCanvasRenderer, 0f, -200f, time).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() => {
                tranMsgBoxChild.anchoredPosition3D = new Vector3(0f, -200f, 0f);
                CloseMessageBox();
            });
    }

    public void MoveCanvasRenderer(float _val)
    {
        tranMsgBoxChild.anchoredPosition3D = new Vector3(0f, _val, 0f);
    }
    #endregion

    #endregion

    #region Button Obj
    /// <summary>
    /// Creates a highlight object on tranUILayer at the world position of _ui. TutorialUIObj then
    /// follows _ui, sizes its clickable area to _size and shows a clone of _ui. With no button
    /// passed, a click falls back to the clone's own button.
    /// </summary>
    public void AddTutorialUI(Transform _ui , Vector2 _size , Button _btn = null)
    {
        if (uiObjs == null)
        {
            uiObjs = new List<Transform>();
        }
        GameObject obj = GameObject.Instantiate(uiObj, Vector3.zero, Quaternion.identity) as GameObject;
        obj.transform.SetParent(tranUILayer);
        obj.transform.position = _ui.position;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);

        TutorialUIObj tutorialUIobj = obj.GetComponent<TutorialUIObj>();
        tutorialUIobj.SetTarget(_ui);
        tutorialUIobj.SetButtonTarget(_btn);
        tutorialUIobj.SetSize(_size);
        tutorialUIobj.CopyGameObject(_ui);

        uiObjs.Add(obj.transform);
    }

    /// <summary>
    /// Destroys every overlay object, but the list is replaced only when it exists, so a null list
    /// stays null until AddTutorialUI creates it.
    /// </summary>
    public void ClearALLUIObj()
    {
        if (uiObjs != null)
        {
            for (int i = 0; i < uiObjs.Count; i++)
            {
                GameObject.Destroy(uiObjs[i].gameObject);
            }
            uiObjs = new List<Transform>();
        }
    }
    #endregion

    #region Welcome Anim
    public void ShowWelcomeAnimation()
    {
        LeanTween.pause(tranWelcomeChild.gameObject);
        LeanTween.cancel(tranWelcomeChild.gameObject);
        // The welcome box starts 1000 units to the right and slides to the centre along X.
        tranWelcomeChild.anchoredPosition3D = new Vector3(1000f, 0f, 0f);
        const float time = 0.5f;
        LeanTween.value(tranWelcomeChild.gameObject, MoveInWelcomeBox, 1000f, 0f, time).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() => {
                tranWelcomeChild.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            });
    }

    public void HoldWelcomeAnimation()
    {
        LeanTween.pause(tranWelcomeChild.gameObject);
        LeanTween.cancel(tranWelcomeChild.gameObject);
        // Closing snaps the box back to the centre, slides it 2000 units left and deactivates it
        // at the end.
        tranWelcomeChild.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        const float time = 0.5f;
        LeanTween.value(tranWelcomeChild.gameObject, MoveInWelcomeBox, 0f, -2000f, time).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() => {
                tranWelcomeChild.anchoredPosition3D = new Vector3(0f, -2000f, 0f);
                tranWelcome.gameObject.SetActive(false);
            });
    }

    public void MoveInWelcomeBox(float _val)
    {
        tranWelcomeChild.anchoredPosition3D = new Vector3(_val, 0f, 0f);
    }

    /// <summary>
    /// The farewell box uses the same slide-in and slide-out as the welcome box, driven on its own
    /// child.
    /// </summary>
    public void ShowByeByeAnimation()
    {
        LeanTween.pause(tranByeChild.gameObject);
        LeanTween.cancel(tranByeChild.gameObject);
        tranByeChild.anchoredPosition3D = new Vector3(1000f, 0f, 0f);
        const float time = 0.5f;
        LeanTween.value(tranByeChild.gameObject, MoveInByeByeBox, 1000f, 0f, time).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() => {
                tranByeChild.anchoredPosition3D = new Vector3(0f, 0f, 0f);
            });
    }

    public void HoldByeByeAnimation()
    {
        LeanTween.pause(tranByeChild.gameObject);
        LeanTween.cancel(tranByeChild.gameObject);
        tranByeChild.anchoredPosition3D = new Vector3(0f, 0f, 0f);
        const float time = 0.5f;
        LeanTween.value(tranByeChild.gameObject, MoveInByeByeBox, 0f, -2000f, time).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() => {
                tranByeChild.anchoredPosition3D = new Vector3(0f, -2000f, 0f);
                tranByeBye.gameObject.SetActive(false);
            });
    }

    public void MoveInByeByeBox(float _val)
    {
        tranByeChild.anchoredPosition3D = new Vector3(_val, 0f, 0f);
    }
    #endregion
}
