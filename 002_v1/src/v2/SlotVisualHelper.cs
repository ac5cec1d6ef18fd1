using System.Collections.Generic;
using UnityEngine;

namespace v2
{
	/// <summary>
	/// How the five gold store slots look: badge, band, promo text, button and background of each,
	/// in the store's order (cheapest first). GoldStoreManager fills in the struck-through amount
	/// and price of each pack.
	/// </summary>
	public class SlotVisualHelper
	{
		public class SlotVisual
		{
			public bool UseBadge;
			public GoldStoreSlot.DaisyType BadgeDaisyType;
			public GoldStoreSlot.GradStyle BadgeGradStyle;
			public GoldStoreSlot.RibbonType BadgeRibbonType;
			public GoldStoreSlot.GradStyle BadgeRibbonGradStyle;
			public string BadgeText = string.Empty;
			public Color BadgeTextColor = Color.white;

			public bool UseBand;
			public GoldStoreSlot.GradStyle BandGradStyle;
			public string BandText = string.Empty;
			public Color BandTextColor = Color.white;

			public bool crossedAmount;
			public string crossedAmountText = string.Empty;

			public bool UsePromo;
			public bool PromoPlus;
			public string PromoText = string.Empty;
			public Color PromoTextColor = Color.white;

			public GoldStoreSlot.GradStyle ButtonGrad;
			public Color ButtonTextColor = Color.white;
			public bool crossedPrice;
			public string crossedPriceText = string.Empty;
			public GoldStoreSlot.GradStyle crossedPriceBgGrad;

			public GoldStoreSlot.PromoImage bg;
		}

		public List<SlotVisual> Slots { get; private set; }

		public SlotVisualHelper()
		{
			Slots = new List<SlotVisual>();
		}

		/// <summary>
		/// The store's own look, anew: the third pack is the popular one, the fifth the best value.
		/// </summary>
		public void LoadDefaultSettings()
		{
			Slots = new List<SlotVisual>();
			for (int i = 0; i < 5; i++)
			{
				Slots.Add(new SlotVisual
				{
					ButtonGrad = GoldStoreSlot.GradStyle.Green,
					crossedPriceBgGrad = GoldStoreSlot.GradStyle.Red_Fire,
					bg = (GoldStoreSlot.PromoImage)i
				});
			}
			SlotVisual popular = Slots[2];
			popular.UseBand = true;
			popular.BandGradStyle = GoldStoreSlot.GradStyle.Cool_Blue;
			popular.BandText = "Most Popular";

			SlotVisual best = Slots[4];
			best.UseBadge = true;
			best.BadgeDaisyType = GoldStoreSlot.DaisyType.Sharp_Frequent;
			best.BadgeGradStyle = GoldStoreSlot.GradStyle.Orange;
			best.BadgeRibbonType = GoldStoreSlot.RibbonType.Twotail;
			best.BadgeRibbonGradStyle = GoldStoreSlot.GradStyle.Red_Fire;
			best.BadgeText = "Best Value";
		}
	}
}
