namespace v1
{
	/// <summary>
	/// A medium popup of the second layout.
	/// </summary>
	public class BaseMediumTwoPopup : BaseMediumPopup
	{
	}
}
