// Stand-in for Prime31's Google billing GoogleIAB (global namespace), written for this project: a store that answers unpaid: the catalogue comes from the game's data file Resources/GoogleSkuCatalogue.json, every payment is cancelled, nothing is owned unless a test marks it paid (GoogleIABTestPurchases).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class GoogleIAB
{
	internal class Catalogue
	{
		public List<GoogleSkuInfo> items;
	}

	const int ResponseUserCanceled = 1;
	const int ResponseItemNotOwned = 8;

	static Dictionary<string, GooglePurchase> owned;

	/// <summary>Purchases paid and not yet consumed, by product id.</summary>
	internal static Dictionary<string, GooglePurchase> Owned
	{
		get
		{
			if (owned == null)
				owned = new Dictionary<string, GooglePurchase>();
			return owned;
		}
	}

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init");
		PluginCallbacks.AfterFrames(1, GoogleIABManager.OnBillingSupported);
	}

	/// <summary>Answers with the asked products found in the catalogue and the owned purchases among them.</summary>
	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB: query inventory " + string.Join(", ", skus));
		Dictionary<string, GoogleSkuInfo> catalogue = LoadCatalogue();
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			if (catalogue.ContainsKey(sku))
				products.Add(catalogue[sku]);
			if (Owned.ContainsKey(sku))
				purchases.Add(Owned[sku]);
		}
		PluginCallbacks.AfterFrames(1, () => GoogleIABManager.OnQueryInventorySucceeded(purchases, products));
	}

	/// <summary>Succeeds only for a product a test marked paid; every other payment is cancelled.</summary>
	public static void purchaseProduct(string sku)
	{
		if (Owned.ContainsKey(sku))
		{
			GooglePurchase purchase = Owned[sku];
			Debug.Log("GoogleIAB: purchase " + sku + ": paid");
			PluginCallbacks.AfterFrames(1, () => GoogleIABManager.OnPurchaseSucceeded(purchase));
			return;
		}
		Debug.Log("GoogleIAB: purchase " + sku + ": payment cancelled");
		PluginCallbacks.AfterFrames(1, () => GoogleIABManager.OnPurchaseFailed("User canceled", ResponseUserCanceled));
	}

	public static void consumeProduct(string sku)
	{
		if (Owned.ContainsKey(sku))
		{
			GooglePurchase purchase = Owned[sku];
			Owned.Remove(sku);
			Debug.Log("GoogleIAB: consume " + sku);
			PluginCallbacks.AfterFrames(1, () => GoogleIABManager.OnConsumePurchaseSucceeded(purchase));
			return;
		}
		Debug.Log("GoogleIAB: consume " + sku + ": not owned");
		PluginCallbacks.AfterFrames(1, () => GoogleIABManager.OnConsumePurchaseFailed("Item not owned (response: " + ResponseItemNotOwned + ")"));
	}

	static Dictionary<string, GoogleSkuInfo> LoadCatalogue()
	{
		Dictionary<string, GoogleSkuInfo> result = new Dictionary<string, GoogleSkuInfo>();
		TextAsset data = Resources.Load("GoogleSkuCatalogue") as TextAsset;
		JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
		Catalogue catalogue = JsonSerializer.Deserialize<Catalogue>(data.text, options);
		foreach (GoogleSkuInfo item in catalogue.items)
			result[item.productId] = item;
		return result;
	}
}

/// <summary>
/// For tests only: nothing in the game or the example calls it. Marks a product as paid, so that
/// GoogleIAB.purchaseProduct(sku) succeeds and queryInventory lists it as owned until it is consumed.
/// </summary>
public static class GoogleIABTestPurchases
{
	static int orders;

	public static void MarkPaid(string sku)
	{
		orders++;
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		purchase.orderId = "GPA.0000-0000-0000-" + orders.ToString("D5");
		purchase.purchaseState = GooglePurchaseState.Purchased;
		GoogleIAB.Owned[sku] = purchase;
	}
}
