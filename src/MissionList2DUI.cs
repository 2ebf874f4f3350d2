/*
 * Runs a scrollable list of mission boxes together with a detail popup for the selected mission.
 * CreateMissionList rebuilds the boxes from mission data. It skips claimed missions, reveals
 * hidden ones whose unlock conditions are now met, sorts the result and saves the profile when
 * anything changed. Each frame, Update snaps the content to the nearest box once a drag has slowed
 * down, then refreshes the up and down arrows. Clicking a box fills the popup with its title,
 * icon, reward and one row per requirement, and records selectedMissionBox and selectedMissionID.
 * GetMissionGift later reads these to claim the reward, remove that box and close the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DataObject;

public class MissionList2DUI : MonoBehaviour
{
    [Header ("Setting")]
    public float missionBoxSize = 110f;
    public float paddingTop = 5f;
    /// <summary>
    /// -1 means no mission is selected; ShowPopUpMissionBox sets it, a successful claim resets it,
    /// and GetMissionGift does nothing while it is -1.
    /// </summary>
    public int selectedMissionID = -1;

    [Header ("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    /// <summary>
    /// Moved to x = 1000 when the list is empty and back to the origin otherwise.
    /// </summary>
    public Transform tranPointX;

    [Header ("ScrollView")]
    public ScrollRect scrollRect;
    public RectTransform tranContent;
    public Button btnUp;
    public Button btnDown;
    /// <summary>
    /// Rebuilt from scratch by each CreateMissionList call and kept in sorted order, so index 0 is
    /// what GetFirstMission returns.
    /// </summary>
    public System.Collections.Generic.List<MissionBoxObj> missionBoxs;
    /// <summary>
    /// Requirement rows of the currently open popup; ClearRowObj replaces the list, and AddRowObj
    /// relies on it being non-null.
    /// </summary>
    public System.Collections.Generic.List<MissionListRowObj> missionRowObjs;

    [Header ("PopupMissionBox")]
    public Transform tranPopupMissionBox;
    public Transform tranPopupBoxBG;
    public Transform tranMissionInforList;
    public RectTransform rectTranBox;
    public CanvasGroup canvasGroup;
    public MainFont txtTitle;
    public RectTransform rectTranTitleIcon;
    public Image imgTitle;
    public Button btnBG;
    public Button btnClose;
    public Button btnYes;
    public MainFont txtReward;
    public MainFont txtRewardBG;
    public MainFont txtGet;
    public MainFont txtBtn;
    public Image imgBtnIcon;
    public Scale3DUI animBtnYes;

    [Header ("State")]
    public ScrollState scrollState = ScrollState.Wait;
    public enum ScrollState
    {
        Wait = 0,
        BeginDrag = 1,
        EndDrag = 2,
    }

    public MissionBoxObj selectedMissionBox;
    /// <summary>
    /// True from the start of a snap tween until StopAutoMove clears it; while true, Update will
    /// not start another snap.
    /// </summary>
    public bool isAutoMove = false;
    /// <summary>
    /// Raised for the duration of a rebuild or popup fill and exposed through IsListUpdating and
    /// IsBoxUpdating.
    /// </summary>
    public bool isListUpdating = false;
    public bool isBoxUpdating = false;
    public float verticalVal = 0f;
    /// <summary>
    /// Mirrors the finish state of the mission shown in the popup and decides whether the yes
    /// button is usable and animated.
    /// </summary>
    public bool canGetReward = false;

    [Header ("RowObj")]
    public GameObject missionBoxObj;
    public GameObject missionRowObj;

    void Start ()
    {
    }

    void Update ()
    {
        // Snapping only happens after a drag ends, and only once the inertia speed is 20 or below.
        if (scrollState == ScrollState.EndDrag)
        {
            float speed = Mathf.Abs (scrollRect.velocity.y);
            if (isAutoMove == false && (speed >= 0f && speed <= 20f))
            {
                isAutoMove = true;
                // Rounds the scroll offset to the nearest box. For example, y = 275 with size 110
                // gives v = 2.5, so moveIndex is 3 and the target is 330; y = 250 gives 2.27, so
                // the target is 220.
                float v = Mathf.Abs (tranContent.localPosition.y) / missionBoxSize;
                int index = (int)v;
                float temp = v - index;
                int moveIndex = temp >= 0.5f ? index + 1 : index;

                // Inertia is zeroed and any running tween on the content is cleared so nothing
                // fights the snap tween.
                scrollRect.velocity = Vector2.zero;
                LeanTween.pause (tranContent.gameObject);
                LeanTween.cancel (tranContent.gameObject);
                // Only the completion callback returns the state to Wait; isAutoMove stays true
                // until a later StopAutoMove call.
                LeanTween.moveLocalY (tranContent.gameObject, moveIndex * missionBoxSize, 0.5f).setOnComplete (() =>
                {
                    scrollState = ScrollState.Wait;
                });
            }
        }
        // Arrow availability is recomputed every frame from the current scroll position.
        UpdateButtonColor ();
    }

    public void Init ()
    {
        CreateMissionList ();
    }

    public void ClickBoxObj (MissionBoxObj _box)
    {
        // Box clicks are ignored whenever GameManager.HadState returns true.
        if (GameManager.Instance ().HadState ())
            return;
        SoundController.Instance ().PlayButtonSound2 ();
        GameManager.Instance ().SetSelectedButton (_box.GetMainButton ());

        // isSameBox actually holds whether the popup is already open; the show animation plays
        // only when it was closed, so switching boxes while open just refreshes the content.
        bool isSameBox = IsShowMissionBox ();
        ShowPopUpMissionBox (_box, !isSameBox, false);
        _box.Clicked ();
    }

    public void ButtonClick (Button _btn)
    {
        GameManager.Instance ().SetSelectedButton (_btn);
        // Background and close buttons share the animated close path.
        if (_btn == btnBG || _btn == btnClose)
        {
            SoundController.Instance ().PlayButtonSound3 ();
            ClosePopUpMissionBox (true);
        }
        else
        {
            SoundController.Instance ().PlayButtonSound ();
            if (_btn == btnUp)
            {
                StopAutoMove ();
                // Negative y velocity moves the content down, toward the top of the list. The
                // speed is 2.135 box heights per second, about 234.9 with the default 110. If the
                // state is still EndDrag after the snap is cancelled here, Update will snap again
                // once this speed drops to 20 or below.
                scrollRect.velocity = new Vector2 (0f, -missionBoxSize * 2.135f);
            }
            else if (_btn == btnDown)
            {
                StopAutoMove ();
                scrollRect.velocity = new Vector2 (0f, missionBoxSize * 2.135f);
            }
            else if (_btn == btnYes)
            {
                GetMissionGift ();
            }
        }
    }

    public void OnValueChange ()
    {
    }

    public void BeginDragScrollView ()
    {
        // Stops any snap in progress so it does not pull against the user's drag.
        scrollState = ScrollState.BeginDrag;
        StopAutoMove ();
    }

    public void EndDragScrollView ()
    {
        scrollState = ScrollState.EndDrag;
    }

    /// <summary>
    /// Acts only while a snap is running: it cancels the content tween and zeroes inertia, so the
    /// snap's completion callback never sets Wait.
    /// </summary>
    public void StopAutoMove ()
    {
        if (isAutoMove == true)
        {
            isAutoMove = false;
            LeanTween.pause (tranContent.gameObject);
            LeanTween.cancel (tranContent.gameObject);
            scrollRect.velocity = Vector3.zero;
        }
    }

    public void Show ()
    {
        tranSelf.gameObject.SetActive (true);
    }

    public void Hold ()
    {
        tranSelf.gameObject.SetActive (false);
    }

    /// <summary>
    /// Destroys every existing box and rebuilds the list. With _normalY false the scroll position
    /// is kept, as UpdateMissionBar does. _newIcon gates the new-mission effect on boxes revealed
    /// during this pass.
    /// </summary>
    public void CreateMissionList (bool _normalY = true, bool _newIcon = true)
    {
        StopAutoMove ();
        isListUpdating = true;
        if (_normalY)
            scrollRect.verticalNormalizedPosition = 1f;

        if (missionBoxs != null)
        {
            for (int i = 0; i < missionBoxs.Count; i++)
            {
                Destroy (missionBoxs[i].gameObject);
            }
        }
        missionBoxs = new System.Collections.Generic.List<MissionBoxObj>();

        GameText _gameText = GameText.getInstance ();
        bool haveChange = false;
        int changeIndex = 0;
        // The loop index is the mission ID, and it is passed on as such to Init, the box name and
        // StaticHelper calls.
        for (int i = 0; i < GameData_MissionListData.GetMissionCount (); i++)
        {
            DataObject.UserMission _userMission = StaticHelper.GetMission (i);
            bool isShowEffect = false;
            if (_userMission.getGeted ())
                continue;

            // A hidden mission is revealed only when the mission named by its UnLock value is
            // finished and, if UnLockReq is not -1, the player owns at least UnLockCount of that
            // resource. For example, needing 50 while owning 49 keeps it hidden until a later
            // rebuild.
            if (!_userMission.getDisplay ())
            {
                int missionCond = GameData_MissionListData.GetMissionListValue (i, GameData_MissionListData.MissionListDataEnum.UnLock);
                DataObject.UserMission _missionCond = StaticHelper.GetMission (missionCond);
                if (_missionCond.getFinish ())
                {
                    int condResType = GameData_MissionListData.GetMissionListValue (i, GameData_MissionListData.MissionListDataEnum.UnLockReq);
                    if (condResType != -1)
                    {
                        int condResCount = GameData_MissionListData.GetMissionListValue (i, GameData_MissionListData.MissionListDataEnum.UnLockCount);
                        double selfCount = StaticHelper.GetResourceTypeCount (condResType);
                        if (condResCount > selfCount)
                            continue;
                    }

                    StaticHelper.DisplayMission (i);
                    haveChange = true;
                    isShowEffect = true;
                    // Position in the list, before sorting, of the last mission revealed in this
                    // pass; it is used afterwards to scroll toward it.
                    changeIndex = missionBoxs.Count;
                }
                else
                    continue;
            }

            GameObject g = Instantiate (missionBoxObj, Vector3.zero, Quaternion.identity) as GameObject;
            g.transform.SetParent (tranContent);
            g.name = "" + i;
            g.transform.localPosition = Vector3.zero;
            g.transform.localEulerAngles = Vector3.zero;
            g.transform.localScale = Vector3.one;
            g.SetActive (true);
            MissionBoxObj _missionBoxObj = g.GetComponent<MissionBoxObj> ();
            _missionBoxObj.Init (i, _userMission.getDisplayDay (), _userMission.getFinish (), isShowEffect && _newIcon);
            missionBoxs.Add (_missionBoxObj);

            // A mission shown for the first time plays its box's Show and persists the showed
            // flag, which also forces a save below.
            if (!_userMission.getShowed ())
            {
                _missionBoxObj.Show ();
                StaticHelper.ShowedMission (i);
                haveChange = true;
            }
        }

        // Orders by displayDay ascending, then missionID. Clamp turns the day gap into -1 or 1, so
        // days 3 and 1 give a difference of 2, clamped to 1, placing the day-1 box first.
        missionBoxs.Sort (delegate (MissionBoxObj a, MissionBoxObj b)
        {
            if (a.displayDay - b.displayDay == 0)
                return a.missionID - b.missionID;
            else
                return (int)Mathf.Clamp (a.displayDay - b.displayDay, -1f, 1f);
        });

        // Saves at most once per rebuild, then scrolls so that the revealed mission comes into
        // view.
        if (haveChange)
        {
            StaticHelper.SaveUserProfile_Locally ();
            StartCoroutine (IEnumUpdateScrollRect (changeIndex + 1));
        }

        if (missionBoxs.Count > 0)
            tranPointX.localPosition = Vector3.zero;
        else
            tranPointX.localPosition = new Vector3 (1000f, 0f, 0f);

        // With four or fewer boxes both arrows are greyed out and disabled, matching the rule in
        // UpdateButtonColor.
        if (missionBoxs.Count <= 4)
        {
            btnUp.image.color = new Color (0.5f, 0.5f, 0.5f, 0.55f);
            btnUp.enabled = false;

            btnDown.image.color = new Color (0.5f, 0.5f, 0.5f, 0.55f);
            btnDown.enabled = false;
        }
        isListUpdating = false;
    }

    System.Collections.IEnumerator IEnumUpdateScrollRect (int _index)
    {
        // After a short wait, the canvas layout is forced current so the new content size is in
        // place before the position is set.
        yield return new WaitForSeconds (0.05f);
        Canvas.ForceUpdateCanvases ();

        // Scrolls to _index - 4 boxes, minus 5. With changeIndex 6, _index is 7, giving 3 × 110 -
        // 5 = 325; any _index of 4 or less gives -5. The normalized position is then clamped back
        // into 0 to 1.
        tranContent.anchoredPosition3D = new Vector3 (0, Mathf.Max (0f, (_index - 4) * missionBoxSize) - 5f, 0f);
        scrollRect.verticalNormalizedPosition = Mathf.Clamp (scrollRect.verticalNormalizedPosition, 0f, 1f);
    }

    /// <summary>
    /// Rebuilds the list without resetting the scroll. If the popup is open, it is refilled without
    /// animation using the missionID of the previously selected box.
    /// </summary>
    public void UpdateMissionBar (bool _newIcon = true)
    {
        CreateMissionList (false, _newIcon);

        if (IsShowMissionBox () && selectedMissionBox != null)
        {
            ShowPopUpMissionBox (selectedMissionBox, false);
        }
    }

    public void GetMissionGift ()
    {
        // No-op while nothing is selected or when StaticHelper.GetMissionGift returns false.
        if (selectedMissionID != -1)
        {
            if (StaticHelper.GetMissionGift (selectedMissionID))
            {
                int resType = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.GetResType);
                int resCount = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.GetCount);
                // Plays the reward emitter from the yes button using the mission's reward type and
                // count.
                MainGame2DUI.Instance ().PlayResourceTypeEmitter (resType, resCount, btnYes.gameObject.transform, null, true);

                ClosePopUpMissionBox (false);

                // Destroys and removes the box whose missionID matches the claimed mission.
                for (int i = 0; i < missionBoxs.Count; i++)
                {
                    if (missionBoxs[i].missionID == selectedMissionID)
                    {
                        Destroy (missionBoxs[i].gameObject);
                        missionBoxs.RemoveAt (i);
                    }
                }
                // Forces layout so the shortened content is measured, then clamps the scroll back
                // into range.
                Canvas.ForceUpdateCanvases ();
                scrollRect.verticalNormalizedPosition = Mathf.Clamp (scrollRect.verticalNormalizedPosition, 0f, 1f);

                selectedMissionBox = null;
                selectedMissionID = -1;
            }
        }
    }

    public void UpdateButtonColor ()
    {
        // off is half of one box's share of the normalized range. With 10 boxes, off is 0.05, so
        // up is enabled below 0.95 and down above 0.05 (1 is the top).
        if (missionBoxs.Count > 4)
        {
            verticalVal = scrollRect.verticalNormalizedPosition;

            float off = 1f / missionBoxs.Count * 0.5f;
            if (verticalVal < (1 - off))
            {
                btnUp.image.color = new Color (1f, 1f, 1f, 1f);
                btnUp.enabled = true;
            }
            else
            {
                btnUp.image.color = new Color (0.5f, 0.5f, 0.5f, 0.55f);
                btnUp.enabled = false;
            }

            if (verticalVal > off)
            {
                btnDown.image.color = new Color (1f, 1f, 1f, 1f);
                btnDown.enabled = true;
            }
            else
            {
                btnDown.image.color = new Color (0.5f, 0.5f, 0.5f, 0.55f);
                btnDown.enabled = false;
            }
        }
        else
        {
            btnUp.image.color = new Color (0.5f, 0.5f, 0.5f, 0.55f);
            btnUp.enabled = false;

            btnDown.image.color = new Color (0.5f, 0.5f, 0.5f, 0.55f);
            btnDown.enabled = false;
        }
    }

    [ContextMenu ("Test_ShowPopUpMissionBox")]
    public void Test_ShowPopUpMissionBox ()
    {
        // Editor context-menu helper that opens the popup for the first box with animation.
        if (missionBoxs != null && missionBoxs.Count > 0)
            ShowPopUpMissionBox (missionBoxs[0], true, false);
    }

    /// <summary>
    /// Opens the popup for the first box carrying _missionID; if no box has it, nothing happens.
    /// </summary>
    public void ShowPopUpMissionBox (int _missionID, bool _anim, bool _lockScreen)
    {
        for (int i = 0; i < missionBoxs.Count; i++)
        {
            if (missionBoxs[i].missionID == _missionID)
            {
                ShowPopUpMissionBox (missionBoxs[i], _anim, _lockScreen);
                break;
            }
        }
    }

    /// <summary>
    /// Calls HoldALL on MainGame2DUI, clears old rows, records the selection, then fills all popup
    /// content. The popup is activated before PlayUIAnimation because that method checks
    /// IsShowMissionBox.
    /// </summary>
    public void ShowPopUpMissionBox (MissionBoxObj _box, bool _anim = false, bool _lockScreen = false)
    {
        isBoxUpdating = true;
        MainGame2DUI.Instance ().HoldALL ();

        ClearRowObj ();

        if (_anim)
        {
            PlayShowAnimation ();
        }

        // tranPopupBoxBG is shown only when _lockScreen is true.
        if (_lockScreen)
            tranPopupBoxBG.gameObject.SetActive (true);
        else
            tranPopupBoxBG.gameObject.SetActive (false);

        selectedMissionBox = _box;
        selectedMissionID = _box.missionID;

        DataObject.UserMission _userMission = StaticHelper.GetMission (selectedMissionID);

        int req1 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.Requirement1);

        int req2 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.Requirement2);

        int req3 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.Requirement3);

        int val1 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.ReqCount1);

        int val2 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.ReqCount2);

        int val3 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.ReqCount3);

        int getResT = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.GetResType);

        int getResC = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.GetCount);

        int subVal1 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.ReqSubVal1);

        int subVal2 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.ReqSubVal2);

        int subVal3 = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.ReqSubVal3);

        string title = GameText.getInstance ().GetMission (selectedMissionID);
        title = GameText.getInstance ().GetStringNewLineFormat (title);
        txtTitle.SetText ("" + title);

        int missionIcon = GameData_MissionListData.GetMissionListValue (selectedMissionID, GameData_MissionListData.MissionListDataEnum.MissionIcon);
        imgTitle.sprite = IconLoader.GetMissionIcon (missionIcon);
        imgTitle.SetNativeSize ();
        ResourceType _r = (ResourceType)StaticHelper.GetResourceType (missionIcon);
        // Resource-type icons end at 0.9 scale; any other icon type is drawn at 0.5.
        switch (_r)
        {
            case ResourceType.Star:
            case ResourceType.Coins:
            case ResourceType.Gems:
            case ResourceType.Civil:
            case ResourceType.Defence:
            case ResourceType.Item:
                rectTranTitleIcon.localScale = new Vector3 (1f, 1f, 1f);
                rectTranTitleIcon.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
                break;
            default:
                rectTranTitleIcon.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
                break;
        }

        txtReward.SetText (GameText.getInstance ().GetOther (35));
        txtRewardBG.SetText (GameText.getInstance ().GetOther (35));
        txtGet.SetText (GameText.getInstance ().GetButton (16));

        txtBtn.SetText (string.Format ("x{0}", getResC));
        imgBtnIcon.sprite = IconLoader.GetResourceTypeIcon (getResT);
        imgBtnIcon.SetNativeSize ();

        // Unfinished missions hide the get label and the yes button image, and make the button
        // non-interactive.
        canGetReward = _userMission.getFinish ();
        if (canGetReward)
        {
            txtGet.gameObject.SetActive (true);
            btnYes.image.enabled = true;
            btnYes.interactable = true;
        }
        else
        {
            txtGet.gameObject.SetActive (false);
            btnYes.image.enabled = false;
            btnYes.interactable = false;
        }

        // A requirement slot below 0 means the slot is unused, so a mission shows zero to three
        // rows.
        if (req1 >= 0)
            AddRowObj (req1, _userMission.getCount1 (), val1, subVal1);
        if (req2 >= 0)
            AddRowObj (req2, _userMission.getCount2 (), val2, subVal2);
        if (req3 >= 0)
            AddRowObj (req3, _userMission.getCount3 (), val3, subVal3);

        tranPopupMissionBox.gameObject.SetActive (true);

        PlayUIAnimation ();
        isBoxUpdating = false;
    }

    /// <summary>
    /// Spawns one requirement row under tranMissionInforList and appends it to missionRowObjs;
    /// ClearRowObj must have created that list first.
    /// </summary>
    public void AddRowObj (int _resType, long _selfCount, long _reqCount, long _subVal)
    {
        GameObject g = Instantiate (missionRowObj, Vector3.zero, Quaternion.identity) as GameObject;
        g.transform.SetParent (tranMissionInforList);
        g.name = "" + _resType;
        g.transform.localPosition = Vector3.zero;
        g.transform.localEulerAngles = Vector3.zero;
        g.transform.localScale = Vector3.one;
        g.SetActive (true);
        MissionListRowObj _rowObj = g.GetComponent<MissionListRowObj> ();
        _rowObj.Init (_resType, _selfCount, _reqCount, _subVal);
        missionRowObjs.Add (_rowObj);
    }

    /// <summary>
    /// Destroys every row object and starts an empty list, so it is safe to call before any row
    /// exists.
    /// </summary>
    public void ClearRowObj ()
    {
        if (missionRowObjs != null)
        {
            for (int i = 0; i < missionRowObjs.Count; i++)
            {
                Destroy (missionRowObjs[i].gameObject);
            }
        }
        missionRowObjs = new System.Collections.Generic.List<MissionListRowObj>();
    }

    /// <summary>
    /// With _anim true, the popup is hidden only when the 0.2 s scale tween finishes; otherwise it
    /// is hidden at once.
    /// </summary>
    public void ClosePopUpMissionBox (bool _anim)
    {
        if (_anim)
        {
            PlayHoldAnimation ();
        }
        else
        {
            HoldPopUpMissionBox ();
        }
    }
    public void HoldPopUpMissionBox ()
    {
        tranPopupMissionBox.gameObject.SetActive (false);
        ClearRowObj ();
    }

    /// <summary>
    /// Closes without animation, and only when the popup is open.
    /// </summary>
    public void CallHoldMissionBox ()
    {
        if (IsShowMissionBox ())
        {
            ClosePopUpMissionBox (false);
        }
    }
    #region USER_INTERFACE
    /// <summary>
    /// Scales the box from 0.9 to 1.05 over 0.2 s, then to 1 over 0.1 s, while alpha rises from 0.8
    /// to 1 over 0.5 s. Cancelling first stops a running hide tween from closing the box
    /// afterwards.
    /// </summary>
    public void PlayShowAnimation ()
    {
        LeanTween.pause (rectTranBox.gameObject);
        LeanTween.cancel (rectTranBox.gameObject);
        rectTranBox.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
        LeanTween.scale (rectTranBox.gameObject, new Vector3 (1.05f, 1.05f, 1.05f), 0.2f).setOnComplete (() =>
        {
            LeanTween.scale (rectTranBox.gameObject, new Vector3 (1f, 1f, 1f), 0.1f).setOnComplete (() =>
            {
                rectTranBox.transform.localScale = new Vector3 (1f, 1f, 1f);
            });
        });

        canvasGroup.alpha = 0.8f;
        LeanTween.value (rectTranBox.gameObject, SetAlpha, canvasGroup.alpha, 1f, 0.5f).setOnComplete (() =>
        {
            canvasGroup.alpha = 1f;
        });
    }

    /// <summary>
    /// Scales from 1 to 1.05 and back over 0.1 s each, then hides the popup. Alpha falls to 0.8 and
    /// then ends at 0, and only PlayShowAnimation raises it again.
    /// </summary>
    public void PlayHoldAnimation ()
    {
        LeanTween.pause (rectTranBox.gameObject);
        LeanTween.cancel (rectTranBox.gameObject);
        rectTranBox.transform.localScale = new Vector3 (1f, 1f, 1f);
        LeanTween.scale (rectTranBox.gameObject, new Vector3 (1.05f, 1.05f, 1.05f), 0.1f).setOnComplete (() =>
        {
            LeanTween.scale (rectTranBox.gameObject, new Vector3 (1f, 1f, 1f), 0.1f).setOnComplete (() =>
            {
                HoldPopUpMissionBox ();
            });
        });
        canvasGroup.alpha = 1f;
        LeanTween.value (rectTranBox.gameObject, SetAlpha, canvasGroup.alpha, 0.8f, 0.2f).setOnComplete (() =>
        {
            canvasGroup.alpha = 0f;
        });
    }

    /// <summary>
    /// Sets the box position on one axis and zeroes the other two.
    /// </summary>
    public void MoveCanvasRendererY (float _val)
    {
        rectTranBox.anchoredPosition3D = new Vector3 (0f, _val, 0f);
    }
    public void MoveCanvasRendererX (float _val)
    {
        rectTranBox.anchoredPosition3D = new Vector3 (_val, 0f, 0f);
    }

    /// <summary>
    /// Does nothing while the popup is hidden; otherwise it pulses the yes button only when the
    /// reward can be claimed.
    /// </summary>
    public void PlayUIAnimation ()
    {
        if (!IsShowMissionBox ())
            return;

        if (canGetReward)
            animBtnYes.PlayAction ();
        else
            animBtnYes.StopAction ();
    }
    //Call from tween
    public void SetAlpha (float alpha)
    {
        canvasGroup.alpha = alpha;
    }

    /// <summary>
    /// The popup's active flag is the single test for whether it is open, used by clicks, refreshes
    /// and animations.
    /// </summary>
    public bool IsShowMissionBox ()
    {
        return tranPopupMissionBox.gameObject.activeSelf;
    }

    public bool IsListUpdating ()
    {
        return isListUpdating;
    }
    public bool IsBoxUpdating ()
    {
        return isBoxUpdating;
    }
    #endregion
    #region PUBLIC_FUNCTION
    public int GetFirstMissionID ()
    {
        if (missionBoxs != null && missionBoxs.Count > 0)
            return missionBoxs[0].missionID;
        else
            return -1;
    }

    public MissionBoxObj GetFirstMission ()
    {
        if (missionBoxs != null && missionBoxs.Count > 0)
            return missionBoxs[0];
        else
            return null;
    }

    /// <summary>
    /// Returns null when _index is at or past the end of the list.
    /// </summary>
    public MissionBoxObj GetMission (int _index)
    {
        if (missionBoxs != null && missionBoxs.Count > _index)
            return missionBoxs[_index];
        else
            return null;
    }

    public MissionListRowObj GetFirstMissionRowObj ()
    {
        if (missionRowObjs != null && missionRowObjs.Count > 0)
            return missionRowObjs[0];
        else
            return null;
    }

    public MissionListRowObj GetMissionRowObj (int _index)
    {
        if (missionRowObjs != null && missionRowObjs.Count > _index)
            return missionRowObjs[_index];
        else
            return null;
    }

    /// <summary>
    /// Returns the popup's claim button.
    /// </summary>
    public Button GetMainButton ()
    {
        return btnYes;
    }
    #endregion
}
