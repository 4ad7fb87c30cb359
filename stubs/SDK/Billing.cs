// Stand-in for the Android billing client: connecting and listing products succeed; it answers
// unpaid: a purchase comes back failed, and a consume of an item not owned fails. Answers come on
// a later frame through the public static actions, which only a test may raise itself.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string SKU;
}

public class BillingResult
{
	public BillingResult (bool success, GooglePurchaseTemplate purchase)
	{
		IsSuccess = success;
		Purchase = purchase;
	}

	public bool IsSuccess { get; private set; }

	public GooglePurchaseTemplate Purchase { get; private set; }
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate> ();
	internal HashSet<string> owned = new HashSet<string> ();

	/// <summary>
	/// No call in this stub adds to owned, so this stays false unless a test fills the set, unlike
	/// the billing client, which reports the user's real purchases.
	/// </summary>
	public bool IsProductPurchased (string sku)
	{
		return owned.Contains (sku);
	}
}

public class AndroidInAppPurchaseManager
{
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;
	public static Action<BillingResult> ActionProductPurchased;
	public static Action<BillingResult> ActionProductConsumed;

	static AndroidInAppPurchaseManager client;
	List<string> skus = new List<string> ();

	public static AndroidInAppPurchaseManager Client {
		get {
			if (client == null) {
				client = new AndroidInAppPurchaseManager ();
			}
			return client;
		}
	}

	public AndroidInventory Inventory { get; private set; } = new AndroidInventory ();

	public void AddProduct (string sku)
	{
		skus.Add (sku);
	}

	public void Connect ()
	{
		EngineHost.Print ("billing", "connect");
		Answer (ActionBillingSetupFinished, true, null);
	}

	public void RetrieveProducDetails ()
	{
		Inventory.Products = skus.ConvertAll (s => new GoogleProductTemplate { SKU = s });
		Answer (ActionRetrieveProducsFinished, true, null);
	}

	public void Purchase (string sku)
	{
		EngineHost.Print ("billing", "purchase " + sku + ": not paid");
		Answer (ActionProductPurchased, false, sku);
	}

	public void Consume (string sku)
	{
		bool owned = Inventory.owned.Remove (sku);
		EngineHost.Print ("billing", "consume " + sku + (owned ? "" : ": not owned"));
		Answer (ActionProductConsumed, owned, sku);
	}

	static void Answer (Action<BillingResult> action, bool success, string sku)
	{
		EngineHost.Later (() => {
			if (action != null) {
				action (new BillingResult (success, new GooglePurchaseTemplate { SKU = sku }));
			}
		});
	}
}

public static class GameDataExample
{
	public static void EnableCoinsBoost ()
	{
		EngineHost.Print ("billing", "coins boost enabled");
	}
}
