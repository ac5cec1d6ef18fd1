namespace v1
{
	/// <summary>
	/// The gold store under the name POPUP_TYPE.StorePopup spawns it by.
	/// </summary>
	public class StorePopup : GoldStorePopup
	{
	}
}
