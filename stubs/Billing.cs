// Stand-in for the Android plugin's billing. It answers unpaid: setup and product retrieval succeed with
// nothing owned, and every purchase reports a failed result.
using System;
using System.Collections.Generic;

public class AndroidInAppPurchaseManager
{
	public static AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();

	public static Action<BillingResult> ActionProductPurchased = delegate {};
	public static Action<BillingResult> ActionProductConsumed = delegate {};
	public static Action<BillingResult> ActionBillingSetupFinished = delegate {};
	public static Action<BillingResult> ActionRetrieveProducsFinished = delegate {};

	public readonly BillingInventory inventory = new BillingInventory();

	public void addProduct(string SKU) {}

	public void loadStore() { ActionBillingSetupFinished(new BillingResult(true, null)); }

	public void retrieveProducDetails() { ActionRetrieveProducsFinished(new BillingResult(true, null)); }

	public void purchase(string SKU)
	{
		Console.WriteLine("Billing: the purchase of " + SKU + " was not paid");
		ActionProductPurchased(new BillingResult(false, SKU));
	}

	/// <summary>
	/// Consume reports success even for a SKU that was never in the inventory, whereas Google Play
	/// billing reports an error when consuming an item that is not owned.
	/// </summary>
	public void consume(string SKU)
	{
		inventory.Purchases.Remove(SKU);
		ActionProductConsumed(new BillingResult(true, SKU));
	}
}

public class BillingInventory
{
	public readonly List<string> Purchases = new List<string>();

	public bool IsProductPurchased(string SKU) { return Purchases.Contains(SKU); }
}

public class BillingPurchase
{
	public string SKU;
}

public class BillingResult
{
	public bool isSuccess;
	public BillingPurchase purchase;

	public BillingResult(bool isSuccess, string SKU)
	{
		this.isSuccess = isSuccess;
		purchase = new BillingPurchase { SKU = SKU };
	}
}
