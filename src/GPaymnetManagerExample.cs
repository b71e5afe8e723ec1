using UnityEngine;

/// <summary>
/// The game's billing glue: registers a product for each cat, sets billing up, unlocks the cats
/// already bought once it is set up, and hands a finished purchase to the shop.
/// </summary>
public class GPaymnetManagerExample
{
	private const string CAT_SKU = "com.fenvora.donutcat.cat.";

	public static bool isInited = false;

	public static void init()
	{
		isInited = false;
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

		foreach (ShopItemData cat in GameDataManager.Shared.catList)
		{
			AndroidInAppPurchaseManager.instance.addProduct(CAT_SKU + cat._id);
		}
		AndroidInAppPurchaseManager.instance.loadStore();
	}

	private static void OnBillingConnected(BillingResult result)
	{
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		Debug.Log("Billing set up: " + result.message);
		if (!result.isSuccess)
			return;

		isInited = true;
		foreach (string sku in AndroidInAppPurchaseManager.instance.inventory.Purchases)
		{
			GameDataManager.Shared.PurchaseCat(sku);
		}
	}

	private static void OnProductPurchased(BillingResult result)
	{
		if (result.isSuccess)
		{
			ShopManager._instance.PurchaseCat(result.purchase.SKU);
		}
		else
		{
			AndroidMessage.Create("Product Purchase Failed", result.message);
		}
	}
}
