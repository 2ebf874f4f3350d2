/*
 * Drives Google Play billing on Android. Start registers the packs and connects. A successful
 * connection, or RecoverLastItem, fetches the inventory and consumes every pack still owned, and a
 * successful purchase is consumed at once. Only the consume callback credits: it skips tokens seen
 * before, then calls CreditPack and PurchaseFinish.
 */
using UnityEngine;
using UnityEngine.UI;


using System.Collections.Generic;

public class InAppPurchase_An : MonoBehaviour {
	
	GooglePurchaseTemplate tempPurchase;
	/// <summary>
	/// Tokens already credited, kept for the whole process, so a second consume callback with the
	/// same token credits nothing.
	/// </summary>
	private static List<string> lastConsumeList = new List<string>();

	private static bool IsInitialized = false;
	/// <summary>
	/// Must be true when a consume callback arrives, or that callback credits nothing; each consume
	/// request sets it first and each credit clears it.
	/// </summary>
	bool isPurchaseConsume;
	bool isPurchasing;

	GameObject startPost;

	void Start () {
		if (Application.platform == RuntimePlatform.Android) {

			if (!IsInitialized) {
				//add product to client pool
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.diamond_40.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.diamond_75.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.diamond_190.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.diamond_348.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.diamond_832.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.diamond_1806.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.diamond_3660.ToString());

				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.coin_80000.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.coin_280000.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.coin_1000000.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.coin_1800000.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.coin_4000000.ToString());
				AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.coin_8000000.ToString());
				
			}


			// Subscribed on every Start, unlike the product list, which is added only while
			// IsInitialized is still false.
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed; 
			
			// Connecting to Google Play Service
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			AndroidInAppPurchaseManager.Client.Connect(
				An_Key_keeper.A1()+An_Key_keeper.A2()+An_Key_keeper.B3()+An_Key_keeper.A4()+An_Key_keeper.B5()
			);
		}
	}

	
	private void OnBillingConnected(BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if (result.isSuccess) {
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails ();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			
		}
		
		Debug.Log("Connection Responce: " + result.response.ToString()  + " " + result.message);
	}

	public void RecoverLastItem(){
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		AndroidInAppPurchaseManager.Client.RetrieveProducDetails ();
	}
	
	private void OnRetrieveProductsFinised(BillingResult result) {
		// IsInitialized turns true only here, after a successful fetch, so any Start that runs
		// before then adds the products again.
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		if(result.isSuccess) {
			IsInitialized = true;
			foreach(GoogleProductTemplate item in AndroidInAppPurchaseManager.Client.Inventory.Products) {
				try {
					isPurchaseConsume = true;
					if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(item.SKU)) {
						AndroidInAppPurchaseManager.Client.Consume(item.SKU);
					}

				} catch(System.Exception ex) {
					Debug.LogError(ex);
				}
			}
		}
	}

	public void InAppPurchaseRequest(string productString, GameObject buttonPost){
		startPost = buttonPost;
		// A request made while another purchase is in flight is dropped, though startPost is still
		// overwritten.
		if (true == isPurchasing) {
			return;
		}

		isPurchasing = true;
		AndroidInAppPurchaseManager.Client.Purchase (productString);
	}

	private void OnProductPurchased(BillingResult result) {
		if(result.IsSuccess) 
		{
			OnProcessingPurchasedProduct (result.purchase);
		} else {
			// A failed purchase clears the flag so the player can try again; a successful one
			// keeps it set until its consume is credited.
			isPurchasing = false;
		}
	}
	
	
	private void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		isPurchaseConsume = true;
		if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(purchase.SKU)) {
			AndroidInAppPurchaseManager.Client.Consume (purchase.SKU);
		}

	}
	
	private void OnProductConsumed(BillingResult result) {
		if(result.IsSuccess) 
		{
			OnProcessingConsumeProduct(result.purchase);
			
		} else {
			// A failed consume leaves isPurchasing and isPurchaseConsume set and credits nothing.
			AndroidMessage.Create ("Product Cousume Failed", result.response.ToString() + " " + result.message);
		}
	}
	
	private void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		if(!isPurchaseConsume)
			return;
		
		// An empty token skips the duplicate check but is still added to the list; a null token is
		// neither checked nor stored.
		if(purchase.Token != null && purchase.Token != string.Empty) {
			if(lastConsumeList.Contains(purchase.Token)) {
				return;
			}
		}
		
		if(purchase.Token != null) {
			lastConsumeList.Add(purchase.Token);
		}

		tempPurchase = null;
		
		tempPurchase = purchase;


		// Enum.Parse throws if the SKU is not a PurchaseItem name; the SKUs match because Start
		// registers them from the same names.
		PurchaseItem item = (PurchaseItem)System.Enum.Parse(typeof(PurchaseItem), purchase.SKU);
		InAppPurchaseManager.CreditPack(item);
		InAppPurchaseManager.GetInstance().PurchaseFinish (item);

		isPurchasing = false;
		isPurchaseConsume = false;
		
	}
}
