using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Shop card for one floor tile: its picture and price. Tapping it starts picking a plot.
/// </summary>
public class BuyFloorBoxObj : MonoBehaviour
{
	[Header("UI")]
	public Image imgFloor;
	public Image imgCoin;
	public MainFont txtCount;
	public Button btnBuy;

	[Header("Infor")]
	public ObscuredInt boxID = -1;

	void Awake()
	{
		btnBuy.onClick.AddListener(() =>
		{
			GetComponentInParent<BuyFloorBox2DUI>().ClickBoxObj(this);
		});
	}

	public void Init(SellListData _sellData)
	{
		boxID = _sellData.id;

		imgFloor.sprite = IconLoader.GetFloorIcon(_sellData.GetFloorType());
		imgFloor.SetNativeSize();
		imgCoin.sprite = IconLoader.GetResourceTypeIcon(_sellData.resType);
		imgCoin.SetNativeSize();

		// The price turns red while the player cannot pay it.
		int price = (int)_sellData.count;
		if(StaticHelper.IsRescoureTypeCountMoreThat((int)_sellData.resType, price))
		{
			txtCount.SetText(string.Format("x{0}", price));
		}
		else
		{
			txtCount.SetText(string.Format("<color=red>x{0}</color>", price));
		}
	}

	public int GetBoxID()
	{
		return (int)boxID;
	}
}
