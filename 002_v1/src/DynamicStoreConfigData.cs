using System.Collections.Generic;

/// <summary>
/// Gold store packs replaced by others (storeIAP in place of replaceIAP, with its gold amount).
/// </summary>
public class DynamicStoreConfigData
{
	public bool isActive;
	public List<ShopItemOffer> shopItemOffers = new List<ShopItemOffer>();

	public class ShopItemOffer
	{
		public string storeIAP;
		public string replaceIAP;
		public int amount;
		public bool isActive;
	}
}
