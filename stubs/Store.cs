// Stand-in for the phone's in-app billing service. It answers unpaid: a purchase never completes and
// nothing is owned. Only test code (it sees the internal MarkPaid) may mark a product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Store
{
	static HashSet<string> paid = new HashSet<string>();

	internal static void MarkPaid(string sku) { paid.Add(sku); }

	public static void Connect() { Debug.Log("store: connected"); }

	public static bool IsOwned(string sku) { return paid.Contains(sku); }

	public static void Purchase(string sku, Action<Dictionary<string, object>> onPurchased)
	{
		if (!paid.Contains(sku))
		{
			Debug.Log("store: " + sku + " is not paid");
			return;
		}
		onPurchased(new Dictionary<string, object> {
			{ Defines.ORDER_ID, Guid.NewGuid().ToString() },
			{ Defines.PRODUCT_ID, sku },
			{ Defines.PURCHASE_TIME, DateTimeOffset.Now.ToUnixTimeMilliseconds() },
			{ Defines.PURCHASE_STATE, 0 },
		});
	}
}
