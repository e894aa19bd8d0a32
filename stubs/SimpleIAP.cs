// Stand-in for the billing service (not the service): it answers unpaid. Nothing is bought and
// nothing restored, unless a test's own call has marked a product paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SimpleIAP {
	private static List<IAPProduct> _paidProducts = new List<IAPProduct>();

	public static event Action<IAPProduct> productPurchased;

	public static bool IsProductsLoaded { get; private set; }

	public static void Initialize(string publicKey, IAPProduct[] products) {
	}

	public static void LoadProducts() {
		IsProductsLoaded = true;
	}

	public static void PurchaseProduct(IAPProduct product) {
		if(!_paidProducts.Contains(product)) {
			Debug.Log("Store: the purchase of " + product.Id + " did not go through");
			return;
		}
		productPurchased?.Invoke(product);
	}

	public static void RestorePurchases() {
		Debug.Log("Store: " + _paidProducts.Count + " purchases restored");
		foreach(IAPProduct product in _paidProducts) {
			productPurchased?.Invoke(product);
		}
	}

	/// <summary>
	/// For tests only.
	/// </summary>
	internal static void MarkPaidForTest(IAPProduct product) {
		_paidProducts.Add(product);
	}
}
