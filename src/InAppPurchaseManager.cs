/*
 * Sends a pack purchase to the Android or iOS store component according to the runtime platform.
 * Once payment clears, the stores call two steps: CreditPack adds the pack to the saved profile,
 * and PurchaseFinish reports the sale to analytics. Store callbacks find this instance through
 * GetInstance.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppPurchaseManager : MonoBehaviour {

	public InAppPurchase_An iap_An;
	public InAppPurchase_IOS iap_IOS;

	/// <summary>
	/// Set only in Start, so GetInstance returns null until this component has started, and an
	/// instance that starts later replaces it.
	/// </summary>
	static InAppPurchaseManager Instance;
	GameObject GemsFromObject;

	public static InAppPurchaseManager GetInstance() {
		return Instance;
	}

	void Start(){
		Instance = this;
	}

	public void InAppPurchaseRequest(PurchaseItem productId, GameObject buttonPost){
		GemsFromObject = buttonPost;

		string static_Android_Iap;
		static_Android_Iap = "none";
		// ToString gives the enum member's name, so the none check below can only return early if
		// PurchaseItem has a member with that name.
		static_Android_Iap = productId.ToString();
		if (static_Android_Iap == "none") {
			return;
		}

		// Store components receive the pack's name as the product id; any platform other than
		// Android, iPhone or Windows falls through and does nothing.
		if (Application.platform == RuntimePlatform.Android) {
			iap_An.InAppPurchaseRequest(static_Android_Iap, buttonPost);
			return;
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			iap_IOS.InAppPurchaseRequest(static_Android_Iap, buttonPost);
			return;
		}

		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
			// Windows goes straight to PurchaseFinish, which only reports to analytics; CreditPack
			// is not called, so no diamonds or coins are added.
			PurchaseFinish(productId);
			return;
		}
	}


	public void RecoverLastItem(){
		if (Application.platform == RuntimePlatform.Android) {
			iap_An.RecoverLastItem();
			return;
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			iap_IOS.RecoverLastItem();
			return;
		}
		
	}

	/// <summary>
	/// Gives the pack of a purchase the store has been paid for; only the stores' paid paths call it.
	/// The pack's name says what it holds: diamond_40 is 40 diamonds, coin_80000 is 80000 coins.
	/// </summary>
	public static void CreditPack(PurchaseItem productId)
	{
		// For coin_80000 the split gives coin and 80000, so 80000 is parsed and added to coins;
		// any first part other than diamond counts as coins.
		string[] pack = productId.ToString().Split('_');
		if (pack[0] == "diamond") {
			StaticHelper.addUserProfileValue_Gem(double.Parse(pack[1]), true);
		} else {
			StaticHelper.addUserProfileValue_Coin(double.Parse(pack[1]), true);
		}
		StaticHelper.SaveUserProfile_Locally(true);
	}

	public void PurchaseFinish(PurchaseItem productId)
	{

		// Sends the pack name with a fixed amount per pack and the currency code HKD; a value not
		// listed here sends nothing.
		switch (productId) {
		case PurchaseItem.diamond_40:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 8, "HKD");
			break;
		case PurchaseItem.diamond_75:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 15, "HKD");
			break;
		case PurchaseItem.diamond_190:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 38, "HKD");
			break;
		case PurchaseItem.diamond_348:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 58, "HKD");
			break;
		case PurchaseItem.diamond_832:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 128, "HKD");
			break;
		case PurchaseItem.diamond_1806:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 258, "HKD");
			break;
		case PurchaseItem.diamond_3660:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 488, "HKD");
			break;

		case PurchaseItem.coin_80000:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 8, "HKD");
			break;
		case PurchaseItem.coin_280000:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 28, "HKD");
			break;
		case PurchaseItem.coin_1000000:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 78, "HKD");
			break;
		case PurchaseItem.coin_1800000:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 128, "HKD");
			break;
		case PurchaseItem.coin_4000000:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 258, "HKD");
			break;
		case PurchaseItem.coin_8000000:
			UnityAnalyticsManager.UserInAppPurchacesDataEvent (productId.ToString(), 488, "HKD");
			break;
		}

	}
		
}
