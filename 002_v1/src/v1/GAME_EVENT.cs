namespace v1
{
	/// <summary>
	/// Events of messages to the game scene (To = SCENE_TYPE.GAME), the numbers
	/// GameSceeneManager.MessageReciever switches on.
	/// </summary>
	public enum GAME_EVENT
	{
		UNPAUSE = 1,
		PAUSE = 2,
		RESHUFFLE = 3,
		SUCCESS = 4,
		FAIL = 5
	}
}
