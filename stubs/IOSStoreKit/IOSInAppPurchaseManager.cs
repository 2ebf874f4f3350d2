// Stand-in for the iOS store-billing plug-in (IOSInAppPurchaseManager, reached through
// SA.Common.Pattern.Singleton, and its result types). There is no App Store here, so it answers
// unpaid: the store never loads, payments are disabled, and every purchase fails unless a test
// has called SucceedNextPurchase() first. Verification never leaves this machine: only the receipt
// of a purchase this stand-in was paid for verifies (status 0). Consumable packs are not
// restorable, so a restore finds nothing. Events are raised at once, on the caller's frame.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSInAppPurchaseManager : SA.Common.Pattern.Singleton<IOSInAppPurchaseManager>
{
	public static event Action<Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;
	public static event Action<bool> OnPurchasesStateSettingsLoaded;

	static bool payNext;
	static IOSStoreKitResult lastPaid;

	static IOSInAppPurchaseManager()
	{
		// A reset engine is a new process for the plug-in: no listeners, nothing paid.
		Host.Cleared += () =>
		{
			payNext = false; lastPaid = null;
			OnStoreKitInitComplete = null; OnTransactionComplete = null;
			OnVerificationComplete = null; OnPurchasesStateSettingsLoaded = null;
		};
	}

	/// <summary>For tests only: the next purchase is paid.</summary>
	public static void SucceedNextPurchase() { payNext = true; }

	public readonly List<string> productIds = new List<string>();
	/// <summary>Products the store described; it never loads here.</summary>
	public readonly List<string> products = new List<string>();

	public bool IsStoreLoaded { get { return false; } }
	public bool IsWaitingLoadResult { get { return false; } }
	public bool IsInAppPurchasesEnabled { get { return false; } }

	public void AddProductId(string productId)
	{
		if (!productIds.Contains(productId)) productIds.Add(productId);
	}

	public void loadStore()
	{
		Debug.Log("iOS billing: the store cannot be loaded, no App Store here");
		if (OnStoreKitInitComplete != null) OnStoreKitInitComplete(new Result(new Error(0, "Cannot connect to the App Store")));
	}

	public void buyProduct(string productId)
	{
		var result = new IOSStoreKitResult { ProductIdentifier = productId };
		if (payNext)
		{
			payNext = false;
			result.State = InAppPurchaseState.Purchased;
			result.TransactionIdentifier = Guid.NewGuid().ToString("N");
			result.Receipt = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
			lastPaid = result;
			Debug.Log("iOS billing: purchase of " + productId + " paid (test)");
		}
		else
		{
			result.State = InAppPurchaseState.Failed;
			result.Error = new Error(2, "Payment not made");
			Debug.Log("iOS billing: purchase of " + productId + " not paid");
		}
		if (OnTransactionComplete != null) OnTransactionComplete(result);
	}

	/// <summary>The address is not contacted; the answer comes from what this stand-in was paid.</summary>
	public void VerifyLastPurchase(string url)
	{
		var resp = new IOSStoreKitVerificationResponse { status = 21003 };
		if (lastPaid != null)
		{
			resp.status = 0;
			resp.receipt = lastPaid.Receipt;
			resp.productIdentifier = lastPaid.ProductIdentifier;
			resp.originalJSON = "{\"receipt\":{\"product_id\":\"" + lastPaid.ProductIdentifier + "\",\"transaction_id\":\"" + lastPaid.TransactionIdentifier + "\"},\"status\":0}";
		}
		if (OnVerificationComplete != null) OnVerificationComplete(resp);
	}

	public void RestorePurchases()
	{
		Debug.Log("iOS billing: nothing to restore");
	}
}

public class IOSStoreKitResult
{
	public string ProductIdentifier;
	public InAppPurchaseState State;
	public string Receipt = "";
	public string TransactionIdentifier = "";
	public Error Error;
}

public class IOSStoreKitVerificationResponse
{
	public int status;
	public string receipt = "";
	public string originalJSON = "";
	public string productIdentifier = "";
}
