using v1;

namespace v2
{
	/// <summary>
	/// A gold pack on sale: the product in place of an old one (oldProductID), whose gold or price
	/// is struck through.
	/// </summary>
	public class GoldOfferData : IAPOfferData
	{
		public string oldProductID;

		public override void ReplaceProductID(string oldProductId, string newProductId)
		{
			base.ReplaceProductID(oldProductId, newProductId);
			if (oldProductID == oldProductId)
			{
				oldProductID = newProductId;
			}
		}

		public override void SetupOfferSlot(GoldStoreSlot slot)
		{
			SetupOfferData();
			if (offerProductData == null)
			{
				return;
			}
			PurchaseItemData oldItem = null;
			if (oldProductID != null)
			{
				purchaser.LocalProductDictionary.TryGetValue(oldProductID, out oldItem);
			}
			slot.SetupSlotSimplified(offerProductData, oldItem, buttonColor, ribbonColor, null, this);
			if (image != null)
			{
				slot.SetSalesTexture(image);
			}
		}

		public override void OnBuyButtonPressed(GoldStorePopup popup)
		{
			SetupOfferData();
			base.OnBuyButtonPressed(popup);
		}
	}
}
