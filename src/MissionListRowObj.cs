using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One requirement of a quest: its icon, name and progress. The search button takes the player
/// to where the requirement can be met.
/// </summary>
public class MissionListRowObj : MonoBehaviour
{
	[Header("UI")]
	public Image imgIcon;
	public MainFont txtName;
	public MainFont txtCount;
	public Button btnSearch;
	public Transform tranFinish;

	[Header("State")]
	public int resType = -1;
	public long reqCount = 0;

	void Awake()
	{
		btnSearch.onClick.AddListener(ClickSearch);
	}

	public void Init(int _resType, long _selfCount, long _reqCount, long _subVal)
	{
		resType = _resType;
		reqCount = _reqCount;

		imgIcon.sprite = IconLoader.GetMissionIcon(_resType);
		imgIcon.SetNativeSize();
		txtName.SetText(StaticHelper.GetResTypeName(_resType));

		// A finished requirement shows its tick instead of the search button.
		bool finish = _selfCount >= _reqCount;
		txtCount.SetText(string.Format(finish ? "{0}/{1}" : "<color=red>{0}</color>/{1}", _selfCount, _reqCount));
		tranFinish.gameObject.SetActive(finish);
		btnSearch.gameObject.SetActive(!finish);
	}

	/// <summary>
	/// The quest pop-up closes only when a target was found, so the player sees it.
	/// </summary>
	public void ClickSearch()
	{
		SoundController.Instance().PlayButtonSound();
		if(MissionListController.Instance().SearchMissionTarget(resType, reqCount))
		{
			MainGame2DUI.Instance().HoldMissionListBox();
		}
	}

	public Button GetMainButton()
	{
		return btnSearch;
	}
}
