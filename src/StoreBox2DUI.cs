using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of the storage bar's four slots: the icon and held count of the item set for it. A tap
/// opens the bar's list to change the item.
/// </summary>
public class StoreBox2DUI : MonoBehaviour
{
	[Header("UI")]
	public Button btnClick;
	public Image imgIcon;
	public MainFont txtCount;
	public Transform tranBG;

	[Header("State")]
	public int boxIndex = -1;
	public Item.ItemType itemType;

	void Awake()
	{
		btnClick.onClick.AddListener(() =>
		{
			GetComponentInParent<StoreBar2DUI>().ButtonClick(this);
		});
	}

	public void Init(int _index, Item.ItemType _itemType)
	{
		boxIndex = _index;
		ChangeItemType(_itemType);
	}

	public void ChangeItemType(Item.ItemType _itemType)
	{
		itemType = _itemType;
		imgIcon.sprite = IconLoader.GetItemIcon(itemType);
		imgIcon.SetNativeSize();
		UpdateValue();
	}

	/// <summary>
	/// Item codes are 6000 plus the item index.
	/// </summary>
	public void UpdateValue()
	{
		long count = StaticHelper.GetResourceTypeCount((int)ResourceType.Item + (int)itemType);
		txtCount.SetText(string.Format("{0}", count));
	}

	public void ShowBGBox(bool _show)
	{
		tranBG.gameObject.SetActive(_show);
	}

	public Button GetButton()
	{
		return btnClick;
	}
}
