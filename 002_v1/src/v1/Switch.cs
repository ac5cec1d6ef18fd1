namespace v1
{
	/// <summary>
	/// An on/off button (SWITCH_STATE), such as the sound switch; BriefPopup only declares one.
	/// </summary>
	public class Switch : Button
	{
	}
}
