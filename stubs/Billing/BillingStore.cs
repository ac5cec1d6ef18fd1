// Stands in for the app store's billing service (in-app purchases of gold packs), which the
// game reaches through v2.PurchaseService and v2.Purchaser. The products asked for are answered
// with the prices the user gives in the data folder's store-prices.json ({"sku": {"price": 0.99,
// "priceTag": "$0.99", "currencyCode": "USD"}}); a product without one is not in the answer. Every
// purchase answers unpaid (Failure). Only a test's own call of PayNextPurchaseForTest makes the
// next purchase succeed; the game never calls it.
using System;
using System.Collections.Generic;

namespace Billing
{
	public enum PaymentResult
	{
		Paid,
		Failed,
		Cancelled
	}

	/// <summary>
	/// A product as the store prices it.
	/// </summary>
	public class StoreProduct
	{
		public string Sku;
		public float Price;
		public string PriceTag;
		public string CurrencyCode;
	}

	/// <summary>
	/// The store's answer to a purchase.
	/// </summary>
	public class Payment
	{
		public string Sku;
		public PaymentResult Result;
		public string Receipt;
		public string Error;
	}

	public static class BillingStore
	{
		static int s_PaidForTests;
		static int s_Receipts;
		static readonly List<Payment> s_Pending = new List<Payment>();

		/// <summary>
		/// No real money moves through this store.
		/// </summary>
		public static bool IsSandbox
		{
			get { return true; }
		}

		/// <summary>
		/// For tests only: the next purchase is paid.
		/// </summary>
		public static void PayNextPurchaseForTest()
		{
			s_PaidForTests++;
		}

		/// <summary>
		/// Paid purchases not yet delivered to the game; the stand-in has none.
		/// </summary>
		public static List<Payment> PendingPayments
		{
			get { return new List<Payment>(s_Pending); }
		}

		/// <summary>
		/// Asks the store for the prices of the products.
		/// </summary>
		public static void FetchProducts(IEnumerable<string> skus, Action<Dictionary<string, StoreProduct>> callback)
		{
			Dictionary<string, StoreProduct> prices = UserFiles.Read<Dictionary<string, StoreProduct>>("store-prices.json") ?? new Dictionary<string, StoreProduct>();
			Dictionary<string, StoreProduct> products = new Dictionary<string, StoreProduct>();
			foreach (string sku in skus)
			{
				if (prices.ContainsKey(sku))
				{
					prices[sku].Sku = sku;
					products[sku] = prices[sku];
				}
			}
			UnityEngine.Debug.Log("[Billing] FetchProducts: " + products.Count + " products priced");
			callback(products);
		}

		public static void Purchase(string sku, Action<Payment> callback)
		{
			Payment payment = new Payment { Sku = sku };
			if (s_PaidForTests > 0)
			{
				s_PaidForTests--;
				payment.Result = PaymentResult.Paid;
				payment.Receipt = "test-receipt-" + (++s_Receipts);
			}
			else
			{
				payment.Result = PaymentResult.Failed;
				payment.Error = "billing is not available";
			}
			UnityEngine.Debug.Log("[Billing] Purchase " + sku + ": " + payment.Result);
			callback(payment);
		}
	}
}
