/*
 * Sends Unity Analytics events through static wrappers, and every wrapper returns at once when
 * GameConfig.debug is set. Most methods send a custom event under a fixed event name. Its payload
 * is a single key (an enum name or the caller's string) with the value 1, so the key itself
 * carries the information. The purchase method instead reports a transaction with product, amount
 * and currency.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsManager : MonoBehaviour
{
	public static void UserGameDataEvent(UserGameDataEventType in_type)
	{
		if(GameConfig.debug) return;
		var conect = "UserGameDataEvent";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		// The enum's name, not its numeric value, becomes the key.
		eventData.Add(in_type.ToString(), 1);
		Analytics.CustomEvent(conect, eventData);
	}
    
	public static void UserInAppPurchacesDataEvent(string in_productId,decimal in_amount,string in_currency)
	{
		if(GameConfig.debug) return;
		// The amount and currency are passed through as given, with no conversion.
		Analytics.Transaction (in_productId, in_amount, in_currency);
	}

	/// <summary>
	/// 追蹤。
	/// </summary>
	public static void UserOtherDataEvent(UnityAnalyticsOtherDataType in_type)
	{
		if(GameConfig.debug) return;
		var conect = "UserOtherDataEvent";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add(in_type.ToString(), 1);
		Analytics.CustomEvent(conect, eventData);
	}

	public static void UserBuyDataEvent(string _itemName)
	{
		if(GameConfig.debug) return;
		var conect = "UserBuyDataEvent";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		// The caller's string becomes the key, so each distinct item name appears as its own
		// parameter.
		eventData.Add(_itemName, 1);
		Analytics.CustomEvent(conect, eventData);
	}

	public static void UserLuckDropDataEvent(string _itemID_Count)
	{
		if(GameConfig.debug) return;
		var conect = "UserLuckDropDataEvent";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add(_itemID_Count, 1);
		Analytics.CustomEvent(conect, eventData);
	}

	/// <summary>
	/// 建築升等BuildingID_Level。
	/// </summary>
	public static void UserLevelUpBuildingDataEvent(string _build_level)
	{
		if(GameConfig.debug) return;
		var conect = "UserLevelUpBuildingDataEvent";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add(_build_level, 1);
		Analytics.CustomEvent(conect, eventData);
	}

	/// <summary>
	/// 島嶼等級。
	/// </summary>
	public static void UserLevelUpIslandDataEvent(string _level)
	{
		if(GameConfig.debug) return;
		var conect = "UserLevelUpIslandDataEvent";
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add(_level, 1);
		Analytics.CustomEvent(conect, eventData);
	}
}
