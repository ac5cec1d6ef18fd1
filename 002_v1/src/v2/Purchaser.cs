using System.Collections.Generic;
using Billing;
using UnityEngine;
using v1;

namespace v2
{
	/// <summary>
	/// The gold packs on sale: the local catalogue shipped as Resources/Products.xml (the first
	/// five are the gold store's slots) and, once the app store has answered, its prices
	/// (ProductDictionary, null until then). Reached through PurchaseService.Instance.GetPurchaser().
	/// </summary>
	public class Purchaser
	{
		public const string RESOURCE_NAME = "Products";

		public List<PurchaseItemData> LocalProductList { get; private set; }

		public Dictionary<string, PurchaseItemData> LocalProductDictionary { get; private set; }

		/// <summary>
		/// The store's products by id; null until the store has loaded them.
		/// </summary>
		public Dictionary<string, StoreProduct> ProductDictionary { get; private set; }

		private System.Action<PurchaseService.PurchaseCallbackData> pendingPurchaseCallback;

		public Purchaser()
		{
			LocalProductList = XML.LoadResource<List<PurchaseItemData>>(RESOURCE_NAME, "Purchaser") ?? new List<PurchaseItemData>();
			LocalProductDictionary = new Dictionary<string, PurchaseItemData>();
			foreach (PurchaseItemData item in LocalProductList)
			{
				LocalProductDictionary[item.Id] = item;
			}
		}

		/// <summary>
		/// True while the store holds purchases paid but not yet given to the player.
		/// </summary>
		public bool HasPendingPurchases
		{
			get
			{
				return BillingStore.PendingPayments.Count > 0;
			}
		}

		/// <summary>
		/// The price, from the store once it has loaded, else from the local catalogue; 0 for an
		/// unknown product.
		/// </summary>
		public float GetPrice(string sku)
		{
			if (ProductDictionary != null && ProductDictionary.ContainsKey(sku))
			{
				return ProductDictionary[sku].Price;
			}
			return LocalProductDictionary.ContainsKey(sku) ? LocalProductDictionary[sku].Price : 0f;
		}

		public string GetPriceTag(string sku)
		{
			if (ProductDictionary != null && ProductDictionary.ContainsKey(sku))
			{
				return ProductDictionary[sku].PriceTag;
			}
			return LocalProductDictionary.ContainsKey(sku) ? LocalProductDictionary[sku].PriceTag : null;
		}

		/// <summary>
		/// The currency of the price; null for an unknown product.
		/// </summary>
		public string GetCurrencyCode(string sku)
		{
			if (ProductDictionary != null && ProductDictionary.ContainsKey(sku))
			{
				return ProductDictionary[sku].CurrencyCode;
			}
			return LocalProductDictionary.ContainsKey(sku) ? LocalProductDictionary[sku].CurrencyCode : null;
		}

		/// <summary>
		/// Where the purchases that were paid but not given are handed (PurchaseService
		/// .SetPendingPurchaseCallback).
		/// </summary>
		public void SetPendingPurchaseCallback(System.Action<PurchaseService.PurchaseCallbackData> callback)
		{
			pendingPurchaseCallback = callback;
		}

		/// <summary>
		/// Asks the store for its prices and for the purchases paid but not yet given; each of
		/// those goes to the pending-purchase callback.
		/// </summary>
		public void StoreFetch()
		{
			List<string> skus = new List<string>(LocalProductDictionary.Keys);
			BillingStore.FetchProducts(skus, (products) =>
			{
				if (products != null)
				{
					ProductDictionary = products;
				}
			});
			foreach (Payment payment in BillingStore.PendingPayments)
			{
				if (pendingPurchaseCallback != null)
				{
					pendingPurchaseCallback(PurchaseService.ToCallbackData(payment));
				}
			}
		}

		/// <summary>
		/// The gold store opened: its prices are asked for if the store has not given them yet.
		/// </summary>
		public void OnGoldStoreOpened()
		{
			if (ProductDictionary == null)
			{
				StoreFetch();
			}
		}
	}
}
