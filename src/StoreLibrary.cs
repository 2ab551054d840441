/*
 * Wraps Android in-app billing for two products, the Time Rush unlock and the consumable bomb.
 * InitiateStore registers both products and attaches the handlers, and ConnectStore then loads the
 * store. When billing setup succeeds, product details are fetched, an owned Time Rush sets
 * TimeRushPurchesed and an owned bomb is consumed. Purchase results reach subscribers as
 * PurchaseResultTypes values through PurchaseCallback, and the iOS transaction handler maps
 * StoreKit states onto the same values.
 */
using UnityEngine;


public static class StoreLibrary
{
	/// <summary>
	/// Raised by both the Android and iOS purchase handlers; Failed covers any unsuccessful
	/// purchase.
	/// </summary>
	public static event System.Action<PurchaseResultTypes> PurchaseCallback;
	public enum PurchaseResultTypes
	{
		Failed,
		TimeRush,
		UseBomb
	}

	// Product IDs
	const string TimeRush_ID = "timerush";
	const string UseBomb_ID = "usebomb";

	// Public
	public static bool TimeRushPurchesed = false;

	// Local
	private static bool ConnectedToStore = false;

	/// <summary>
	/// Initiate functions
	/// </summary>
	public static void InitiateStore()
	{
		// Add Products
		AndroidInAppPurchaseManager.instance.addProduct(TimeRush_ID);
		AndroidInAppPurchaseManager.instance.addProduct(UseBomb_ID);


		
		// Add Event Handlers
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		AndroidInAppPurchaseManager.ActionProductConsumed = delegate(BillingResult Result) {};
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
	}


	/// <summary>
	/// ConnectedToStore only becomes true once setup reports success, so each call made before that
	/// requests loadStore again.
	/// </summary>
	public static void ConnectStore()
	{
		// Connect to Store
		if (!ConnectedToStore)
			AndroidInAppPurchaseManager.instance.loadStore ();
	}

	/// <summary>
	/// Buy functions
	/// </summary>
	public static void BuyTimeRush()
	{
		AndroidInAppPurchaseManager.instance.purchase(TimeRush_ID);
	}
	
	public static void BuyUseBomb()
	{
		AndroidInAppPurchaseManager.instance.purchase(UseBomb_ID);
	}
	
	/// <summary>
	/// Consume Functions
	/// </summary>
	public static void ConsumeUseBomb()
	{
		AndroidInAppPurchaseManager.instance.consume(UseBomb_ID);
	}

	/// ---------------------- Event Handlers



	private static void OnBillingConnected(BillingResult result) {
		if(result.isSuccess) {
			ConnectedToStore = true;		
			
			// Attached before the request is sent, so the retrieval result is not missed.
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinished;
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
	}
	
	private static void OnRetriveProductsFinished(BillingResult result) {
		if(result.isSuccess) {
			// Check is product is owned
			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(TimeRush_ID))
			{
				// Only ever set to true; nothing in this class clears it.
				TimeRushPurchesed = true;
			}
			
			// Check is product is owned
			if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(UseBomb_ID))
			{
				// Consume for development
				ConsumeUseBomb();
			}
			
				
		}
		
	}
	
	
	private static void OnProductPurchased(BillingResult result) 
	{
		if (result.isSuccess)
		{
			// A successful purchase whose SKU matches neither product raises no callback.
			if (result.purchase.SKU == TimeRush_ID)
			{
				// TIME RUSH Bought
				PurchaseCallback(PurchaseResultTypes.TimeRush);
			}
			else if (result.purchase.SKU == UseBomb_ID)
			{
				PurchaseCallback(PurchaseResultTypes.UseBomb);
			}
			
		}
		else
		{
			// Return Failed
			PurchaseCallback(PurchaseResultTypes.Failed);
		}
		
		
	}
	
	
	private static void OnProductConsumed(BillingResult result) 
	{
	}
	
	
	
	
	/// ----------------------- IOS
	private static void onRestoreTransactionFailed() {
	}

	private static void onVerificationResponce(UnionAssets.FLE.CEvent e) {
		IOSStoreKitVerificationResponse responce = e.data as IOSStoreKitVerificationResponse;
	}
	
	private static void OnStoreKitInited() {
		
		// Unsubscribes itself so that initialisation is handled once.
		IOSInAppPurchaseManager.instance.removeEventListener("store_kit_initialized", OnStoreKitInited);
		
		ConnectedToStore = true;
	}
	
	private static void  OnTransactionComplete (IOSStoreKitResponse Response)
	{
		switch (Response.state) 
		{
		// Purchased and Restored are reported alike. Any identifier other than Time Rush is
		// reported as UseBomb, and Deferred raises nothing.
		case  InAppPurchaseState.Purchased:
		case  InAppPurchaseState.Restored:

			if (Response.productIdentifier == TimeRush_ID) 
			{
				PurchaseCallback(PurchaseResultTypes.TimeRush);
			} 
			else 
			{
				PurchaseCallback(PurchaseResultTypes.UseBomb);
			}
			break;
				
		case InAppPurchaseState.Deferred:
			break;
				
		case InAppPurchaseState.Failed:
				PurchaseCallback(PurchaseResultTypes.Failed);
			break;
		}
	}
	// -------------------------------------------------
}
