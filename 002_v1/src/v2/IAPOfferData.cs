/*
 * Adds an in-app product to an offer. SetupOfferData finds the product ID in the purchaser's
 * dictionaries and copies the store's price tag and currency code onto the local product data.
 * Pressing buy logs an analytics purchase with the previous scene, then passes that product data
 * to the gold store manager.
 */
using UnityEngine;
using v1;

namespace v2
{
    public abstract class IAPOfferData : BaseOfferData
    {
				public string productID;
				public PurchaseItemData offerProductData;

				protected Purchaser purchaser;

				private string priceTag = string.Empty;
				private string currencyCode = string.Empty;

				/// <summary>
				/// Changes the ID only when it equals oldProductId; any other ID is left as it is.
				/// </summary>
				public virtual void ReplaceProductID(string oldProductId, string newProductId) 
				{
						if (productID == oldProductId)
						{
								productID = newProductId;
						}
				}

				public override void OnBuyButtonPressed(GoldStorePopup popup)
				{
						JuiceCubesAnalytic.GetInstance().GoldPurchase(offerProductData, SceneStateManager.PreviousScene.ToString(), true);
						GoldStoreManager.Instance.OnGoldStoreBuy(offerProductData);
				}

				public virtual void OnPurchaseSuccess(string productId)
				{
				}

				protected virtual void SetupOfferData()
				{
						purchaser = PurchaseService.Instance.GetPurchaser();

						// If the store dictionary is null, the price tag and currency code stay
						// empty, and the local data keeps its own values.
						if (purchaser.ProductDictionary != null)
						{
								if (purchaser.ProductDictionary.ContainsKey(productID))
								{
										priceTag = purchaser.GetPriceTag(productID);
										currencyCode = purchaser.GetCurrencyCode(productID);
								}
								else
								{
										Debug.LogError("Product ID " + productID + " wasn't found on ProductDictionary, Gold Offer not Added! ");
								}
						}

						if (purchaser.LocalProductDictionary.ContainsKey(productID))
						{
								offerProductData = purchaser.LocalProductDictionary[productID];

								// Only a non-empty value from the store replaces the local price
								// tag or currency code.
								if (! string.IsNullOrEmpty(priceTag))
								{
										offerProductData.PriceTag = priceTag;
								}
								
								if (! string.IsNullOrEmpty(currencyCode))
								{
										offerProductData.CurrencyCode = currencyCode;
								}
						}
						else
						{
								Debug.LogError("Product ID " + productID + " wasn't found on LocalProductDictionary, Gold Offer not Added!");
						}
				}
		}
}
