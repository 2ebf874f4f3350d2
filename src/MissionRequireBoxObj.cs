using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the nine request slots: the building asking and whether the goods it wants are all
/// held. A tap shows that request on the right.
/// </summary>
public class MissionRequireBoxObj : MonoBehaviour
{
	[Header("UI")]
	public Transform tranSelf;
	public Button btnClick;
	public Image imgBuilding;
	public Transform tranCanSubmit;

	[Header("State")]
	public int boxID = -1;
	public int floorBoxID = -1;
	public bool canSubmit = false;

	void Awake()
	{
		btnClick.onClick.AddListener(() =>
		{
			SoundController.Instance().PlayButtonSound();
			GetComponentInParent<MissionRequireListBox2DUI>().ClickMissionRequireListBox(boxID, true);
		});
	}

	public void Init()
	{
		tranCanSubmit.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads the plot's request: the five (type, count) pairs at 0..9 of its mission set; a type of
	/// -1 is an empty pair. canSubmit holds when every wanted good is held in full.
	/// </summary>
	public void Init(int _floorBoxID, bool _updateUI)
	{
		floorBoxID = _floorBoxID;
		DataObject.UserFloorBox ufb = StaticHelper.GetFloorBox(_floorBoxID);
		int missionID = (int)ufb.getMissionID();

		canSubmit = missionID != -1;
		for(int i = 0; i <= 8 && canSubmit; i += 2)
		{
			int resType = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)(i));
			int resVal = GameData_MissionData.GetMissionSetData(missionID, (GameData_MissionData.MissionSetDataEnum)(i + 1));
			if(resType == -1) continue;
			if(StaticHelper.GetResourceTypeCount(resType) < resVal)
			{
				canSubmit = false;
			}
		}

		if(_updateUI)
		{
			imgBuilding.sprite = IconLoader.GetBuildingIcon((Building.BuildingType)(int)ufb.getBuildingID());
			imgBuilding.SetNativeSize();
			tranCanSubmit.gameObject.SetActive(canSubmit);
		}
	}

	public void Show(bool _show)
	{
		gameObject.SetActive(_show);
	}

	public void PlayAnim(float _delay)
	{
		LeanTween.cancel(tranSelf.gameObject);
		tranSelf.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		LeanTween.scale(tranSelf.gameObject, Vector3.one, 0.15f).setDelay(_delay);
	}

	public int GetFloorBoxID()
	{
		return floorBoxID;
	}
}
