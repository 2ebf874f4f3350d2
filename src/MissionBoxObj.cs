/*
 * Shows one mission entry. Init stores the mission ID, display day and finished and new flags,
 * then InitUI looks up the mission's icon in the mission list data, scales it by resource type and
 * toggles the finished and new badges. Show pops the entry in with a one-second eased scale tween
 * from 0 to 1. Clicked only hides the new badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionBoxObj : MonoBehaviour 
{
    public Transform tranSelf;
    public RectTransform tranChild;
    public RectTransform rectSize;

    [Header("UI")]
    public Image imgIcon;
    public Image imgFinish;
    public Image imgNew;
    public Button btnClick;

    public bool finish = false;
    public bool newMission = false;

    public long displayDay = 0;

    [Header("State")]
    public int missionID = -1;
	
	void Start () 
    {
		
	}

    public void Init()
    {

    }

    public void Init(int _missionID, long _displayDay, bool _finish, bool _new = false)
    {
        missionID = _missionID;
        finish = _finish;
        newMission = _new;
        displayDay = _displayDay;
        InitUI();
    }

    public void InitUI()
    {
        int missionIcon = GameData_MissionListData.GetMissionListValue(missionID, GameData_MissionListData.MissionListDataEnum.MissionIcon);
        imgIcon.sprite = IconLoader.GetMissionIcon(missionIcon);
        // SetNativeSize runs before scaling, so the scale set below applies to the sprite's own
        // pixel size.
        imgIcon.SetNativeSize();

        // Icons mapped to the listed resource types keep full scale, and any other type is drawn
        // at half size.
        ResourceType resourceType = (ResourceType)StaticHelper.GetResourceType(missionIcon);
        switch (resourceType)
        {
            case ResourceType.Star:
            case ResourceType.Coins:
            case ResourceType.Gems:
            case ResourceType.Civil:
            case ResourceType.Defence:
            case ResourceType.Item:
                imgIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case ResourceType.Action:
                imgIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            default:
                imgIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);                
                break;
        }

        imgFinish.gameObject.SetActive(finish);
        imgNew.gameObject.SetActive(newMission);
    }

    public void Clicked()
    {
        // Only the badge image is hidden, while the finish and newMission fields keep their
        // values.
        if (imgNew.gameObject.activeSelf)
        {
            imgNew.gameObject.SetActive(false);
        }
    }

    [ContextMenu("Show")]
    public void Show()
    {
        // Running tweens on the child are paused and cancelled, so a repeated Show restarts from
        // scale 0.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);
        
        const float time = 1f;
        LeanTween.value(tranChild.gameObject, ScaleSize, 0f, 1f, time).
            setEase(LeanTweenType.easeOutQuad).
            setOnComplete(() => {
                // The scale is forced to exactly one once the eased tween ends.
                tranChild.localScale = Vector3.one;
            });
    }

    public void MovePointX(float _val)
    {
        // Sets only X, resetting Y and Z to 0.
        tranChild.anchoredPosition3D = new Vector3(_val , 0f, 0f);
    }

    public void ScaleSize(float _val)
    {
        tranChild.localScale = new Vector3(_val, _val, _val);
    }

    #region Public Methon()
    public bool IsFinish()
    {
        return finish;
    }

    public Vector2 GetSize2()
    {
        return rectSize.sizeDelta;
    }

    public Button GetMainButton()
    {
        return btnClick;
    }
    #endregion
}
