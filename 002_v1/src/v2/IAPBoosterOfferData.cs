using System.Collections.Generic;
using v1;

namespace v2
{
	/// <summary>
	/// Boosters sold as an in-app product: buying the product gives the list too.
	/// </summary>
	public class IAPBoosterOfferData : IAPOfferData
	{
		public List<Reward> boosterList = new List<Reward>();

		public override void SetupOfferSlot(GoldStoreSlot slot)
		{
			SetupOfferData();
			if (offerProductData == null)
			{
				return;
			}
			slot.SetupBuyBoosterSlot(offerProductData, boosterList, buttonColor, ribbonColor, this);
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

		/// <summary>
		/// The product's gold comes from the store manager; the boosters from here.
		/// </summary>
		public override void OnPurchaseSuccess(string productId)
		{
			if (productId == productID)
			{
				RewardManager.inst.GiveRewards(boosterList);
			}
		}
	}
}
