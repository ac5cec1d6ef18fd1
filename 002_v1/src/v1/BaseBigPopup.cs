namespace v1
{
	/// <summary>
	/// A full-screen popup; the ones that sell something keep whether the purchase went through.
	/// </summary>
	public class BaseBigPopup : BasePopup
	{
		public enum PurchaseStatus
		{
			NotPurchased,
			Purchased,
		}

		public PurchaseStatus purchaseStatus = PurchaseStatus.NotPurchased;

		public override void Start()
		{
			if (node == null)
			{
				node = transform.Find("TransformNode");
			}
			toShow = true;
		}
	}
}
