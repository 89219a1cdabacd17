/*
 * The in-app store over the billing service: the items of the shop (store id
 * StoreIdPrefix + item, with the price the store gives), their purchase and the
 * restore of what was bought before. Master.PurchasedItems follows what the billing service says.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreManager
{
	public const string StoreIdPrefix = "it.cyvavan.extremelandings.";

	public static readonly StoreManager instance = new StoreManager();

	/// <summary>
	/// The item with its price, handed to loaded once the store has answered.
	/// </summary>
	public void LoadItem(string itemId, System.Action<StoreItem> loaded)
	{
		StoreItem item = new StoreItem();
		item.ID = itemId;
		item.ProductID = StoreIdPrefix + itemId;
		Billing.RequestProducts(new string[] { item.ProductID }, products =>
		{
			foreach (BillingProduct product in products)
				if (product.id == item.ProductID)
					item.FormattedPrice = product.formattedPrice;
			loaded(item);
		});
	}

	public void Purchase(StoreItem item)
	{
		Billing.Purchase(item.ProductID, (success, message) =>
		{
			if (!success)
				Debug.Log("Purchase of " + item.ProductID + " failed: " + message);
			Master.PurchasedItems = Billing.GetPurchasedProducts();
		});
	}

	public void Restore()
	{
		Billing.RestoreCompletedTransactions(restored => Master.PurchasedItems = Billing.GetPurchasedProducts());
	}
}
