namespace v1
{
	/// <summary>
	/// A gold pack of the local catalogue (Resources/Products.xml): its product id, name, place
	/// in the store, price and gold, with the adjusted values of a sale and the store's price
	/// text and currency once known.
	/// </summary>
	[System.Serializable]
	public class PurchaseItemData
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public int Index { get; set; }

		public float Price { get; set; }

		public float PriceAdjusted { get; set; }

		/// <summary>
		/// Gold the pack gives.
		/// </summary>
		public int Quantity { get; set; }

		public int QuantityAdjusted { get; set; }

		public string PriceTag { get; set; }

		public string PriceTagAdjusted { get; set; }

		public string CurrencyCode { get; set; }
	}
}
