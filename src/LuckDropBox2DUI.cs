using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The lucky-draw plot's box: it lists what can drop and, while a draw is due, draws one entry
/// of GameData_LuckDrop's list and flies it to its counter.
/// </summary>
public class LuckDropBox2DUI : MonoBehaviour
{
	/// <summary>
	/// Seconds from one draw until the next is due.
	/// </summary>
	public const long LUCKDROP_WAIT_TIME = 86400;

	[Header("Layer")]
	public Transform tranSelf;
	public Transform tranItemList;

	[Header("UI")]
	public MainFont txtTitle;
	public Button btnBG;
	public Button btnClose;
	public Button btnDraw;
	public MainFont txtDraw;

	[Header("RowObj")]
	public GameObject rowItemObj;		// ResTypeAndValueRowObj
	public List<ResTypeAndValueRowObj> itemObjs;

	FloorBox floorBox;

	public void ClickButton(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnBG || _btn == btnClose)
		{
			SoundController.Instance().PlayButtonSound3();
			Show(false, null);
		}
		else if(_btn == btnDraw)
		{
			SoundController.Instance().PlayButtonSound();
			if(Draw())
			{
				Show(false, null);
			}
		}
	}

	public void Show(bool _show, FloorBox _floorBox)
	{
		if(_show)
		{
			floorBox = _floorBox;
			txtTitle.SetText(GameText.getInstance().GetOther(35));
			txtDraw.SetText(GameText.getInstance().GetButton(16));
			InitItemList();
			btnDraw.interactable = StaticHelper.CanLuckDrop();
		}
		tranSelf.gameObject.SetActive(_show);
	}

	public void Hold()
	{
		tranSelf.gameObject.SetActive(false);
	}

	/// <summary>
	/// One row per "code,count" entry of the drop list.
	/// </summary>
	public void InitItemList()
	{
		if(itemObjs != null)
		{
			for(int i = 0; i < itemObjs.Count; i++)
			{
				Destroy(itemObjs[i].gameObject);
			}
		}
		itemObjs = new List<ResTypeAndValueRowObj>();

		string[] drops = GameData_LuckDrop.GetDropList().Split('|');
		for(int i = 0; i < drops.Length; i++)
		{
			string[] drop = drops[i].Split(',');
			GameObject obj = Instantiate(rowItemObj, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.name = string.Format("{0}", "_Item");
			obj.transform.SetParent(tranItemList);
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localEulerAngles = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.SetActive(true);
			ResTypeAndValueRowObj row = obj.GetComponent<ResTypeAndValueRowObj>();
			row.Init(int.Parse(drop[0]), long.Parse(drop[1]), -1);
			itemObjs.Add(row);
		}
	}

	/// <summary>
	/// Draws one entry at random, each equally likely; the emitter credits it. The next draw's
	/// time is stored, so the plot waits for it.
	/// </summary>
	public bool Draw()
	{
		if(!StaticHelper.CanLuckDrop())
		{
			return false;
		}

		string[] drops = GameData_LuckDrop.GetDropList().Split('|');
		string[] drop = drops[Random.Range(0, drops.Length)].Split(',');
		int resType = int.Parse(drop[0]);
		long count = long.Parse(drop[1]);

		StaticHelper.GetUserProfile().setLuckDropTime(MonkeyTimer.NextTimeYMDHMSLong(LUCKDROP_WAIT_TIME));
		MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, count, btnDraw.transform, null, true);
		StaticHelper.SaveUserProfile_Locally(true);

		if(floorBox != null)
		{
			floorBox.ShowLuckDropIcon(false);
		}
		return true;
	}
}
