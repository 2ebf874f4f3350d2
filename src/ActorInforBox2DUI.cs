/*
 * Drives the main screen's top bar from the saved profile and ActorController, and opens the coin
 * and gem shop lists. Init must run first: it sets up the sub-boxes, hides the shop list and fills
 * every label once. Later changes come in through UpdateInforBox and UpdatePeople, whose _anim
 * flag adds a short pulse of the whole bar. Each shop list is rebuilt from GameData_CoinDiamond on
 * every opening and torn down by HoldSellList, so sellObjs only ever holds the buttons on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The top bar of the main screen: island name, level and experience, workers, the civil and
/// defence counts, the storage total, and the coin and gem shop lists.
/// </summary>
public class ActorInforBox2DUI : MonoBehaviour
{
	[Header("Layer")]
	public Transform tranChild;

	[Header("Island")]
	public Button btnInfor;
	public MainFont txtName;
	public MainFont txtLevel;
	public MainFont txtExp;
	public Image imgExpBar;
	public MainFont txtPeople;

	[Header("Bar")]
	public ActorSubInforBar2DUI subInforBar;
	public StorageInforBox2DUI storageInforBox;
	public HappyBar2DUI happyBar;

	[Header("SellList")]
	public Button btnCoin;
	public Button btnDiamond;
	public Transform tranSellList;
	public Button btnSellListBG;
	public Transform tranSellContent;
	public GameObject buyCoinButtonObj;		// BuyCoinButtonObj
	public List<BuyCoinButtonObj> sellObjs;

	public void ClickButton(Button _btn)
	{
		// Recorded before any branch, so the background click that closes the list is registered
		// too.
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnSellListBG)
		{
			// Tapping the background behind the open list closes it, with its own sound, and skips
			// the shared sound below.
			SoundController.Instance().PlayButtonSound3();
			HoldSellList();
			return;
		}

		SoundController.Instance().PlayButtonSound();
		if(_btn == btnInfor)
		{
			MainGame2DUI.Instance().HoldALL(true);
			MainGame2DUI.Instance().ShowMainInforBox(MainInforBox2DUI.PageState.ISLAND);
		}
		else if(_btn == btnCoin)
		{
			ShowSellCoinList(true);
		}
		else if(_btn == btnDiamond)
		{
			ShowSellDiamondList(true);
		}
	}

	public void Init()
	{
		subInforBar.Init();
		storageInforBox.Init();
		happyBar.Init();
		// Clears the list of any buttons placed in the editor and hides it before the first draw.
		HoldSellList();

		UpdateInforBox(false);
		UpdatePeople(false);
		subInforBar.UpdateSubValue(false);
		storageInforBox.UpdateStorageBox(false);
	}

	/// <summary>
	/// Name, level, experience and the coin and gem counters (through their labels' listeners).
	/// </summary>
	public void UpdateInforBox(bool _anim)
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		int level = StaticHelper.GetIslandLevel();
		long exp = userProfile.getUserFloorExp();
		long maxExp = GameData_Default.GetIslandLevelValue(level, GameData_Default.IslandLevelEnum.Exp);

		txtName.SetText(StaticHelper.GetIslandName());
		txtLevel.SetText(string.Format("{0}{1}", GameText.getInstance().GetOther(0), level));
		txtExp.SetText(string.Format("{0}/{1}", exp, maxExp));
		// For example, 150 of 200 experience fills 0.75 of the bar. A level whose maxExp is 0
		// shows a full bar instead of dividing by zero.
		imgExpBar.fillAmount = (maxExp > 0) ? Mathf.Clamp01((float)exp / maxExp) : 1f;

		// The coin and gem labels are not set here; they follow these listeners.
		GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Coins, userProfile.getUserCoins());
		GameStartUpManager.GetInstance().UpdateResourceListeners(ResourceType.Gems, userProfile.getUserDiamond());

		if(_anim)
		{
			PlayAnim();
		}
	}

	/// <summary>
	/// Idle workers out of all workers.
	/// </summary>
	public void UpdatePeople(bool _anim)
	{
		int allCount = StaticHelper.GetUserProfile().getUserActor().Count;
		// For example, 2 idle out of 5 saved actors reads 2/5.
		int freeCount = ActorController.Instance().GetFreeActorCount();
		txtPeople.SetText(string.Format("{0}/{1}", freeCount, allCount));

		if(_anim)
		{
			PlayAnim();
		}
	}

	public void PlayAnim()
	{
		// Cancelling and resetting the scale first keeps quick repeated calls from growing the bar
		// past 1.1.
		LeanTween.cancel(tranChild.gameObject);
		tranChild.localScale = Vector3.one;
		LeanTween.scale(tranChild.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.05f).setOnComplete(() =>
		{
			LeanTween.scale(tranChild.gameObject, Vector3.one, 0.05f);
		});
	}

	#region SellList
	/// <summary>
	/// The coin packs of GameData_CoinDiamond, priced in the current language's currency.
	/// </summary>
	public void ShowSellCoinList(bool _show)
	{
		// Clearing first keeps one list from stacking on the other; calling with false just closes
		// it.
		HoldSellList();
		if(!_show) return;

		// One button per row of the table's first dimension.
		for(int i = 0; i < GameData_CoinDiamond.SellCoin.GetLength(0); i++)
		{
			AddSellObj(i, ResourceType.Coins,
				GameData_CoinDiamond.GetSellCoinValue(i, GameData_CoinDiamond.SellCoinEnum.Count),
				GameData_CoinDiamond.GetSellCoinValue_String(i, GameData_CoinDiamond.SellCoinEnum.Dollar));
		}
		tranSellList.gameObject.SetActive(true);
	}

	public void ShowSellDiamondList(bool _show)
	{
		HoldSellList();
		if(!_show) return;

		for(int i = 0; i < GameData_CoinDiamond.SellDiamond.GetLength(0); i++)
		{
			AddSellObj(i, ResourceType.Gems,
				GameData_CoinDiamond.GetSellDiamondValue(i, GameData_CoinDiamond.SellDiamondEnum.Count),
				GameData_CoinDiamond.GetSellDiamondValue_String(i, GameData_CoinDiamond.SellDiamondEnum.Dollar));
		}
		tranSellList.gameObject.SetActive(true);
	}

	void AddSellObj(int _id, ResourceType _resType, int _count, string _dollar)
	{
		GameObject obj = Instantiate(buyCoinButtonObj, Vector3.zero, Quaternion.identity) as GameObject;
		// The row index becomes the object name.
		obj.transform.name = string.Format("{0}", _id);
		obj.transform.SetParent(tranSellContent);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);

		BuyCoinButtonObj sellObj = obj.GetComponent<BuyCoinButtonObj>();
		sellObj.Init(_id, _resType, _count, _dollar);
		sellObj.GetButton().onClick.AddListener(() =>
		{
			ClickSellObj(sellObj);
		});
		// Each button starts 0.05 s after the one before it; the third waits 0.1 s.
		sellObj.PlayAnim(sellObjs.Count * 0.05f);
		sellObjs.Add(sellObj);
	}

	/// <summary>
	/// Buys the pack through the store: the n-th pack of a list is the n-th coin_ (or diamond_)
	/// product.
	/// </summary>
	public void ClickSellObj(BuyCoinButtonObj _sellObj)
	{
		SoundController.Instance().PlayButtonSound();
		// Pack n maps to the n-th enum name with this prefix, in the order Enum.GetNames returns
		// them. With order 2, the third coin_ name is bought. Names without the prefix are skipped
		// and do not count. When no name matches, nothing is bought.
		string prefix = (_sellObj.GetResourceType() == ResourceType.Coins) ? "coin_" : "diamond_";
		int index = 0;
		foreach(string name in System.Enum.GetNames(typeof(PurchaseItem)))
		{
			if(!name.StartsWith(prefix)) continue;
			if(index == _sellObj.GetOrderID())
			{
				InAppPurchaseManager.GetInstance().InAppPurchaseRequest((PurchaseItem)System.Enum.Parse(typeof(PurchaseItem), name), _sellObj.gameObject);
				return;
			}
			index++;
		}
	}

	public void HoldSellList()
	{
		tranSellList.gameObject.SetActive(false);
		// The list may still be null when this runs for the first time.
		if(sellObjs != null)
		{
			for(int i = 0; i < sellObjs.Count; i++)
			{
				Destroy(sellObjs[i].gameObject);
			}
		}
		sellObjs = new List<BuyCoinButtonObj>();
	}
	#endregion

	public StorageInforBox2DUI GetStorageInforBox()
	{
		return storageInforBox;
	}
}
