// Stand-in for the Android store-billing plug-in (AndroidInAppPurchaseManager and its result
// types). There is no store here, so it answers unpaid: the licence check made by Connect always
// refuses, and every purchase fails unless a test has called SucceedNextPurchase() first. A paid
// purchase is owned until it is consumed, across restarts too (the store keeps it, so a restore
// finds it). Events are raised at once, on the caller's frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidInAppPurchaseManager
{
	public const int BILLING_RESPONSE_RESULT_OK = 0;
	public const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;
	public const int BILLING_RESPONSE_RESULT_ERROR = 6;
	public const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;

	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	static AndroidInAppPurchaseManager client;
	static bool payNext;

	public static AndroidInAppPurchaseManager Client
	{
		get
		{
			if (client == null) client = new AndroidInAppPurchaseManager();
			return client;
		}
	}

	static AndroidInAppPurchaseManager()
	{
		// A reset engine is a new process for the plug-in: no listeners, no payment under way. What
		// is owned stays with the store.
		Host.Cleared += () =>
		{
			payNext = false;
			ActionProductPurchased = null; ActionProductConsumed = null;
			ActionBillingSetupFinished = null; ActionRetrieveProducsFinished = null;
		};
	}

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void SucceedNextPurchase() { payNext = true; }

	public readonly AndroidInventory Inventory = new AndroidInventory();

	public void AddProduct(string SKU)
	{
		if (Inventory.Products.Find(p => p.SKU == SKU) == null) Inventory.Products.Add(new GoogleProductTemplate { SKU = SKU });
	}

	/// <summary>The licence key is never accepted: there is no store to check it with.</summary>
	public void Connect(string base64EncodedPublicKey)
	{
		Debug.Log("Android billing: the licence check is refused, no store is connected");
		Raise(ActionBillingSetupFinished, new BillingResult(BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE, "Billing service unavailable"));
	}

	/// <summary>Lists the products added, with what this device owns (nothing unless a test paid).</summary>
	public void RetrieveProducDetails()
	{
		Raise(ActionRetrieveProducsFinished, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Products retrieved"));
	}

	public void Purchase(string SKU)
	{
		if (!payNext)
		{
			Debug.Log("Android billing: purchase of " + SKU + " not paid");
			Raise(ActionProductPurchased, new BillingResult(BILLING_RESPONSE_RESULT_ERROR, "Payment not made"));
			return;
		}
		payNext = false;
		var purchase = new GooglePurchaseTemplate { SKU = SKU, Token = Guid.NewGuid().ToString("N") };
		Inventory.Purchases.Add(purchase);
		Debug.Log("Android billing: purchase of " + SKU + " paid (test)");
		Raise(ActionProductPurchased, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Purchased", purchase));
	}

	public void Consume(string SKU)
	{
		var purchase = Inventory.Purchases.Find(p => p.SKU == SKU);
		if (purchase == null)
		{
			Raise(ActionProductConsumed, new BillingResult(BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED, "Item not owned"));
			return;
		}
		Inventory.Purchases.Remove(purchase);
		Raise(ActionProductConsumed, new BillingResult(BILLING_RESPONSE_RESULT_OK, "Consumed", purchase));
	}

	static void Raise(Action<BillingResult> action, BillingResult result)
	{
		if (action != null) action(result);
	}
}

public class AndroidInventory
{
	public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU) { return Purchases.Exists(p => p.SKU == SKU); }
}

public class GoogleProductTemplate
{
	public string SKU;
}

public class GooglePurchaseTemplate
{
	public string SKU;
	public string Token;
}

public class BillingResult
{
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response; this.message = message; this.purchase = purchase;
	}

	public bool IsSuccess { get { return response == AndroidInAppPurchaseManager.BILLING_RESPONSE_RESULT_OK; } }
	public bool isSuccess { get { return IsSuccess; } }
}
