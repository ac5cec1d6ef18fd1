/// <summary>
/// The game's custom analytics events and their kinds.
/// </summary>
public class JCCustomEvents
{
	/// <summary>
	/// How a popup was shown or left; sent as the EventType of a message (BriefPopup).
	/// </summary>
	public enum DisplayType
	{
		Spawn,
		Despawn,
		Close,
	}

	/// <summary>
	/// The screen a booster was taken on.
	/// </summary>
	public enum BoosterFromScreenType
	{
		STARTGAME,
		INGAME,
		ENDGAME,
	}
}
