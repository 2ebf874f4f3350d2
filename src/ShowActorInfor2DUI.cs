/*
 * Drives the island information panel from the user profile and StaticHelper counts. InitInfor
 * fills every stat line, and a full init also resets the name row and the edit buttons.
 * ButtonClick toggles a small name-editing mode: either the name and edit button are shown, or the
 * name is blanked and the input field appears with save and exit buttons. ChangeName validates the
 * typed text and saves it, returning true only when the save succeeds; only then does ButtonClick
 * leave edit mode. UpdateIslandInforValue refreshes the numbers only while the panel root is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

public class ShowActorInfor2DUI : MonoBehaviour {

	public Transform 	tranSelf;
	public MainFont		txtIslandNameBeta;
	public MainFont		txtPlayedTime;
	public MainFont		txtLevel;
	public MainFont		txtCivil;
	public MainFont		txtDefence;
	public MainFont		txtGold;
	public MainFont		txtCoin;
	public MainFont		txtPeople;
	public MainFont		txtBuilding;
	public MainFont		txtStorage;
	public MainFont		txtIncome;
	public MainFont		txtIncomeCount;
	public Button		btnEditName, btnSaveEdit, btnExitEdit, btnLevelUp;

	[Header("InputField")]
	public Transform	tranInputField;
	public Text			txtPlaceHolder;
	public Text			txtInputField;
	public MainFont		txtEditName,txtSaveName;

	// Use this for initialization
	void Start ()
	{
	
	}
		
	/// <summary>所有按鈕點選操作</summary>
	public void ButtonClick(Button _btn)
	{
		// The button is recorded with the game manager before any branch; the exit button then
		// plays its own sound while all the others share one.
		GameManager.Instance().SetSelectedButton(_btn);
		// Exit leaves edit mode without saving; ShowIslandName overwrites the input text with the
		// stored name, so whatever was typed is discarded.
		if(_btn == btnExitEdit)
		{
			SoundController.Instance().PlayButtonSound3();
			ShowIslandName(true);
			btnEditName.gameObject.SetActive(true);
			btnSaveEdit.gameObject.SetActive(false);
			btnExitEdit.gameObject.SetActive(false);
			ShowNameInputTextField(false);
		}
		else
		{
			SoundController.Instance().PlayButtonSound();
			if(_btn == btnEditName)
			{
				// The edit button works as a toggle: if the input field is already open it acts
				// like exit, otherwise it enters edit mode.
				if(tranInputField.gameObject.activeSelf)
				{
					ShowIslandName(true);
					btnEditName.gameObject.SetActive(true);
					btnSaveEdit.gameObject.SetActive(false);
					btnExitEdit.gameObject.SetActive(false);
					ShowNameInputTextField(false);
				}
				else
				{
					ShowIslandName(false);
					btnEditName.gameObject.SetActive(false);
					btnSaveEdit.gameObject.SetActive(true);
					btnExitEdit.gameObject.SetActive(true);
					ShowNameInputTextField(true);
				}

			}
			else if(_btn == btnSaveEdit)
			{
				// Edit mode is left only when ChangeName returns true; after a rejected name the
				// field stays open so the player can correct it.
				if(ChangeName())
				{
					ShowIslandName(true);
					btnEditName.gameObject.SetActive(true);
					btnSaveEdit.gameObject.SetActive(false);
					btnExitEdit.gameObject.SetActive(false);
					ShowNameInputTextField(false);
				}
			}
			else if(_btn == btnLevelUp)
			{
				// Adds the full experience needed at the current island level, read from the level
				// table. The level-up box, info box, mission bar and building levels are refreshed
				// only when the add call reports true. The button itself is visible only when
				// GameConfig.debug is set.
				if(StaticHelper.addUserProfileValue_IslandExp(GameData_Default.GetIslandLevelValue(StaticHelper.GetIslandLevel(),GameData_Default.IslandLevelEnum.Exp)))
				{
					MainGame2DUI.Instance().ShowLevelUpBox(true);
					MainGame2DUI.Instance().UpdateActorInforBox(false);
					MainGame2DUI.Instance().UpdateMissionBar();
					// 升級之類
					FloorController.Instance().UpdateBuildingLevel();
				}
			}
		}
	}

	public void Init()
	{

	}

	/// <summary>
	/// When shown, the label gets the filtered name cut to 15 characters; when hidden, only the
	/// label title remains. In both cases the placeholder and input text are reset to the
	/// unfiltered stored name, so editing starts from the saved value.
	/// </summary>
	public void ShowIslandName(bool _show)
	{
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		GameText gameText = GameText.getInstance();
		if(_show)
		{
			string name = FontFilter.Filte(userProfile.getUserDisplayName());
			name = FontFilter.SubStringLength(name,15);
			SetIslandName(name);
		}
		else
		{
			SetIslandName(string.Empty);
		}
		txtPlaceHolder.text = userProfile.getUserDisplayName();
		txtInputField.text = userProfile.getUserDisplayName();
	}

	public bool ChangeName()
	{
		// Each of these exact input strings runs a diagnostic action instead of renaming:
		// notification print or tests, UID display, debug mode toggle, adventure button, review
		// box or a time tip. Each returns false, so nothing is saved and edit mode stays open.
		if(txtInputField.text == "monkeyprintn")
		{
			TimeManager.instance.PrintALLNotification();
			return false;
		}
		if(txtInputField.text == "monkeytestn1")
		{
			if(TimeManager.instance.TestVideoGameNotification())
			{
				//tip	
			}
			return false;
		}
		if(txtInputField.text == "monkeytestn2")
		{ 
			if(TimeManager.instance.TestLeftGameNotification())
			{
				//tip
			}
			return false;
		}
		if(txtInputField.text == "monkeyprintuid")
		{
			string uid = StaticHelper.GetUID();
			StaticHelper.CallPhoneMessage("UID",uid);
			return false;
		}
		if(txtInputField.text == "monkeytestlog")
		{
			MainGame2DUI.Instance().OpenDebugMod(!MainGame2DUI.Instance().IsDebugMod());
			return false;
		}
		if(txtInputField.text == "monkeyadventure")
		{
			MainGame2DUI.Instance().GetShopBar().ShowAdventureButton();
			return false;
		}
		if(txtInputField.text == "monkeyreview")
		{
			MainGame2DUI.Instance().ShowReviewBox();
			return false;
		}
		if(txtInputField.text == "monkeyprinttime")
		{
			MainGame2DUI.Instance().AddTilpBox(null,MonkeyTimer.GetTimeFormatYMDHMS());
			return false;
		}
		// Empty input is rejected silently, with no error box.
		if(txtInputField.text == string.Empty)
		{
			return false;
		}
		// Up to 30 characters are accepted, but the label cuts names to 15, so a 20-character name
		// is saved in full yet shown truncated.
		if(txtInputField.text.Length >30)
		{
			ShowErrorBox("Limit Length  Is 30!!!");
			return false;
		}
		// A non-empty result holds the disallowed characters that were found, and they are echoed
		// in the error message.
		string findDebugError = StaticHelper.FindInputWithLimitChar(txtInputField.text);
		if(findDebugError != string.Empty)
		{
			ShowErrorBox(string.Format("Limit Char : [{0}]!!!",findDebugError));
			return false;
		}
		// After a successful save the profile is written locally, and the label is rebuilt from
		// the profile rather than from the input text, so it shows what was actually stored.
		if(StaticHelper.SaveIslandName(txtInputField.text))
		{
			StaticHelper.SaveUserProfile_Locally(true);

			ShowNameInputTextField(false);
			DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
			string name = FontFilter.Filte(userProfile.getUserDisplayName());
			name = FontFilter.SubStringLength(name,15);
			
			GameText gameText = GameText.getInstance();
			SetIslandName(name);

			MainGame2DUI.Instance().UpdateActorInforBox(false);
			return true;
		}
		return false;
	}

	public void InitInfor(bool _InitALL = true)
	{
		btnLevelUp.gameObject.SetActive(GameConfig.debug);
		DataObject.UserProfile userProfile = StaticHelper.GetUserProfile();
		GameText gameText = GameText.getInstance();
		// name
		if(_InitALL)
		{
			// 島嶼名稱
			string name = FontFilter.Filte(userProfile.getUserDisplayName());
			name = FontFilter.SubStringLength(name,15);
			SetIslandName(name);
			txtPlaceHolder.text = userProfile.getUserDisplayName();
			txtInputField.text = userProfile.getUserDisplayName();
		}
		txtEditName.SetText(gameText.GetButton(45));
		txtSaveName.SetText(gameText.GetButton(46));

		// 已遊玩時間
		long createTime = userProfile.getUserCreateAccountTime();
		// Played time is the span from account creation to now, passed through the timer's
		// formatter.
		txtPlayedTime.SetText(string.Format("{0} : <color=grey>{1}</color>",gameText.GetOther(18),MonkeyTimer.TimeFormatYYMMDDHHMMSS_long(MonkeyTimer.SubTimeYMDHms(createTime),true)));
		// 等級 - 經驗
		int level = (int) userProfile.getUserFloorLevel();
		long exp = userProfile.getUserFloorExp();
		// max_exp is the table experience for the current level, displayed as, for example, "3
		// (120/500)".
		long max_exp = GameData_Default.GetIslandLevelValue(level,GameData_Default.IslandLevelEnum.Exp);
		txtLevel.SetText(string.Format("{0} : <color=grey>{1} ({2}/{3})</color>",gameText.GetOther(3),level,exp,max_exp));

		// 總居民
		txtCivil.SetText(string.Format("{0} : <color=grey>{1}</color>",gameText.GetResType(60),StaticHelper.GetCivilCount()));
		// 總防禦
		txtDefence.SetText(string.Format("{0} : <color=grey>{1}/{2}</color>",gameText.GetResType(61),StaticHelper.GetDefenceCount(),StaticHelper.GetMaxDefenceCount()));
		// 總金錢
		double gold = userProfile.getUserDiamond();
		// The "#,#" format renders zero as an empty string, so only values above zero use it
		// (1234567 gives 1,234,567), while zero or below uses plain {1}.
		txtGold.SetText(string.Format("{0} : <color=grey>" + (gold>0d ? "{1:#,#}":"{1}") + "</color>",gameText.GetOther(13),gold));
		double inCoink = userProfile.getUserCoins();
		txtCoin.SetText(string.Format("{0} : <color=grey>" + (inCoink>0d ? "{1:#,#}":"{1}")+ "</color>",gameText.GetOther(14),inCoink));
		// 人數
		txtPeople.SetText(string.Format("{0} : <color=grey>{1}</color>",gameText.GetOther(1),userProfile.getUserActor().Count));
		// 建築物數量
		txtBuilding.SetText(string.Format("{0} : <color=grey>{1}</color>",gameText.GetOther(15),StaticHelper.GetBuildingCount()));
		// 儲存空間
		long storageSize = StaticHelper.GetStorageSize();
		long allItemCount = StaticHelper.GetALLItemCount();
		// The count turns red once items reach capacity: 100/100 is red, 99/100 is not.
		txtStorage.SetText(string.Format("{0} : <color=grey>" + (allItemCount >= storageSize ? "<color=red>{1}</color>/{2}":"{1}/{2}" )+ "</color>",gameText.GetOther(16),allItemCount,storageSize));
		// 天收入
		double income = userProfile.getInCome();
		txtIncome.SetText(string.Format("{0}",gameText.GetOther(17)));
		// Uses the same positive-only thousands-separator rule as gold and coins.
		txtIncomeCount.SetText(string.Format(income >0d ? "{0:#,#}":"{0}",income));

		// Only a full init resets the edit controls, so a partial refresh leaves an open name
		// editor untouched.
		if(_InitALL)
		{
			btnEditName.gameObject.SetActive(true);
			btnSaveEdit.gameObject.SetActive(false);
			btnExitEdit.gameObject.SetActive(false);
			ShowNameInputTextField(false);
		}
	}

	public void SetIslandName(string _name)
	{
		// A null or empty name shows only the label title, which is how ShowIslandName(false)
		// blanks the name.
		if(!string.IsNullOrEmpty(_name))
		{
			txtIslandNameBeta.SetText(string.Format("{0} : <color=grey>{1}</color>",GameText.getInstance().GetOther(12),_name));
		}
		else
		{
			txtIslandNameBeta.SetText(string.Format("{0} : ",GameText.getInstance().GetOther(12)));
		}
	}

	public void UpdateIslandInforValue()
	{
		// Refreshes only while visible, and passes false so the name and edit state are kept.
		if(IsShow())
		{
			InitInfor(false);
		}
	}

	public void ShowNameInputTextField(bool _show)
	{
		tranInputField.gameObject.SetActive(_show);
	}

	public void ShowErrorBox(string _msg)
	{
		MainGame2DUI.Instance().ShowErrorMsgBox(_msg);
	}

	public bool IsShow()
	{
		// activeSelf reflects only this object's own flag, not whether its parents are active.
		return tranSelf.gameObject.activeSelf;
	}
}
