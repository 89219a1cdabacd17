// Stands in for the app-store billing service: it always answers unpaid, nothing is ever purchased.
using System;
using System.Collections.Generic;

public class BillingProduct
{
	public string id;
	public string formattedPrice;
}

public static class Billing
{
	static List<string> owned = new List<string>();

	public static List<string> GetPurchasedProducts()
	{
		return new List<string>(owned);
	}

	/// <summary>
	/// The products of the ids, titled after the last part of the id; the store gives no price here.
	/// </summary>
	public static void RequestProducts(string[] ids, Action<List<BillingProduct>> done)
	{
		List<BillingProduct> products = new List<BillingProduct>();
		foreach (string id in ids)
			products.Add(new BillingProduct { id = id, formattedPrice = "-" });
		done(products);
	}

	public static void Purchase(string productId, Action<bool, string> done)
	{
		done(false, "not purchased: billing unavailable");
	}

	public static void RestoreCompletedTransactions(Action<List<string>> done)
	{
		done(GetPurchasedProducts());
	}
}
