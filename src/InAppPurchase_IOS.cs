/*
 * Sells a fixed catalogue of diamond and coin packs through the iOS store manager singleton and
 * credits them once the receipt is verified. On iPhone, Start calls init, which registers the
 * product ids and event handlers and then loads the store. Store-init and settings callbacks set
 * the static IsInitialized flag. A purchase runs InAppPurchaseRequest, then OnTransactionComplete,
 * then OnVerificationComplete, then FinishPurchase_DiamondToUser. The isPurchasing flag spans that
 * chain so only one purchase is in flight, and the static listOfPurchase remembers receipts
 * already handled.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchase_IOS : MonoBehaviour
{
	/// <summary>
	/// Set when buyProduct is called; cleared only on store-init failure, transaction failure or a
	/// credited purchase, so a deferred purchase keeps blocking new requests.
	/// </summary>
	bool isPurchasing = false;

	GameObject startPost;


	/// <summary>
	/// Receipts seen in verification callbacks during this run, shared by all instances; used to
	/// drop repeated verification results for the same receipt.
	/// </summary>
	static List<string> listOfPurchase = new List<string>();
	static bool IsInitialized = false;
	// Use this for initialization
	void Start ()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{	
			init();
		}
	}

	public void init()
	{
		// Skipped while the store is loaded or loading, so ids and event handlers are not
		// registered twice.
		if(!SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.IsStoreLoaded && 
			!SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.IsWaitingLoadResult)
		{	
			// Product ids are the PurchaseItem enum names, which lets FinishPurchase_DiamondToUser
			// parse the id straight back into the enum.
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.diamond_40.ToString());
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.diamond_75.ToString());

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.diamond_190.ToString());
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.diamond_348.ToString());

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.diamond_832.ToString());
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.diamond_1806.ToString());

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.diamond_3660.ToString());

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.coin_80000.ToString());

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.coin_280000.ToString());

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.coin_1000000.ToString());
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.coin_1800000.ToString());

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.coin_4000000.ToString());
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.AddProductId(PurchaseItem.coin_8000000.ToString());

			IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
			/**
			 * When Client finished transaction
			 **/
			IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;

			/**
			 * Verification result comes here
			 **/
			IOSInAppPurchaseManager.OnVerificationComplete += OnVerificationComplete;

	

			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.loadStore();
		}
	}

	
	void OnStoreKitInitComplete(SA.Common.Models.Result result) {
		// Unsubscribes at once so this handler runs for a single init result.
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;

		if(result.IsSucceeded) {
			Debug.Log ("StoreKit Init SucceededAvailable products count: " + SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.products.Count);
			// The payments-enabled check is only wired up after StoreKit init succeeds.
			IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded += OnPurchasesStateSettingsLoaded;
		} else {
			isPurchasing = false;
			Debug.Log ("StoreKit Init FailedError code: " + result.Error.Code + "\nError description:" + result.Error.Message);
		}
	}

	static void OnPurchasesStateSettingsLoaded(bool IsInAppPurchasesEnabled) {
		IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded -= OnPurchasesStateSettingsLoaded;
		

		// Reads the manager's own IsInAppPurchasesEnabled property instead of the callback
		// argument; IsInitialized stays false when payments are disabled.
		if(!SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.IsInAppPurchasesEnabled) {
			IOSNativePopUpManager.showMessage("Payments Settings State", "Payments is Disabled");
			return;
		} else {
			IsInitialized = true;
		}
	}
	
	public void InAppPurchaseRequest(string productString, GameObject buttonPost)
	{		
		startPost = buttonPost;
		// A second request while one is in flight is ignored.
		if(isPurchasing)
			return;
		
		isPurchasing = true;

		SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.buyProduct(productString);
	
	}

	void OnTransactionComplete(IOSStoreKitResult response) {
		
		Debug.Log("OnTransactionComplete: " + response.ProductIdentifier);
		Debug.Log("OnTransactionComplete: state: " + response.State);
		Debug.Log("OnTransactionComplete: Receipt: " + response.Receipt);
		Debug.Log("OnTransactionComplete: TransactionIdentifier: " + response.TransactionIdentifier);

		
		switch (response.State) 
		{
		case InAppPurchaseState.Purchased:
			// Requests verification from both the production and the sandbox receipt endpoints, so
			// two verification responses can arrive for one transaction.
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://sandbox.itunes.apple.com/verifyReceipt");
			break;
			
		case InAppPurchaseState.Restored:
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
			SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://sandbox.itunes.apple.com/verifyReceipt");
			Debug.Log ("Transaction Restored ");
			break;
			
		case InAppPurchaseState.Deferred:
			Debug.Log ("Transaction Deferred ");
			break;
			
		case InAppPurchaseState.Failed:
			Debug.Log ("Transaction failed with error, code: " + response.Error.Code);
			Debug.Log ("Transaction failed with error, description: " + response.Error.Message);
			break;
		}
		
		// Only Failed clears isPurchasing here; Purchased and Restored leave it set until
		// verification credits the item.
		if(response.State == InAppPurchaseState.Failed) {
			isPurchasing = false;
			Debug.Log("Transaction FailedError code: " + response.Error.Code + "\nError description:" + response.Error.Message);
			return;
			
		} 



		Debug.Log ("Store Kit Responseproduct " + response.ProductIdentifier + " state: " + response.State.ToString());
	}

	public void RecoverLastItem()
	{
		// Restored transactions come back through OnTransactionComplete with state Restored and
		// are verified like new purchases.
		SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();	
	}

	void OnVerificationComplete(IOSStoreKitVerificationResponse resp) {



		if(resp.status == 0) {

			// A non-empty receipt already in listOfPurchase is dropped, which absorbs the
			// duplicate response from the second endpoint; null or empty receipts are never
			// treated as duplicates.
			if(resp.receipt != null && !resp.receipt.Equals(string.Empty) && listOfPurchase.Contains(resp.receipt)) {
				return;
			}

			listOfPurchase.Add(resp.receipt);

			string jsonNoBrace = resp.originalJSON;
			// Strips the leading receipt wrapper and every closing brace, then splits on commas
			// into rough key:value pieces.
			jsonNoBrace = jsonNoBrace.Replace("{\"receipt\":{", string.Empty).Replace("}",string.Empty);
			string[] jsonByComma = jsonNoBrace.Split( new char[] { ',' } );

			bool isUniqueReceipt = true;
			// The storage key embeds the user id with dashes removed, so each user has a separate
			// last-receipt entry.
			string userUniqueId = PlayerPrefs.GetString("USER_UNIQUE_ID").Replace("-",string.Empty);
			string receiptString = resp.receipt;

			string purchaseDataFile = "IOS_LastPurchase_Receipt?encrypt=true&password=" + userUniqueId;
			if(ES2.Exists(purchaseDataFile))
			{
				string lastReceiptString = ES2.Load<string>(purchaseDataFile);
				// A receipt equal to the one stored from the last credited purchase is not
				// credited again, even after a restart.
				if(receiptString.Equals(lastReceiptString)) isUniqueReceipt = false;
			}


			foreach(string subStr in jsonByComma)
			{
				// Any piece mentioning status that is not exactly "status":0 blocks the credit;
				// for example, "status":21007 sets isUniqueReceipt to false.
				if(subStr.Contains("status") && !subStr.Contains("\"status\":0"))
				{
					isUniqueReceipt = false;
					Debug.Log("status : " + isUniqueReceipt);
				}
			}

			if(isUniqueReceipt) 
			{
				// The receipt is stored only when the item is credited.
				ES2.Save(receiptString,purchaseDataFile);
				FinishPurchase_DiamondToUser(resp);

			}
		}
	}

	void FinishPurchase_DiamondToUser(IOSStoreKitVerificationResponse resp)
	{
		// Enum.Parse throws if productIdentifier is not a PurchaseItem name, and isPurchasing then
		// stays set.
		PurchaseItem item = (PurchaseItem)System.Enum.Parse(typeof(PurchaseItem), resp.productIdentifier);
		InAppPurchaseManager.CreditPack(item);
		InAppPurchaseManager.GetInstance().PurchaseFinish(item);
		isPurchasing = false;
	}
}
