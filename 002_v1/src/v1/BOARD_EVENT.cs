namespace v1
{
	/// <summary>
	/// Events the board sends to the game scene (To = SceneManagerState.PROCESS_BOARD); the
	/// values are the event types GameSceeneManager.MessageReciever handles.
	/// </summary>
	public enum BOARD_EVENT
	{
		DESTROYED_CUBES = 0,
		SHUFFLE_FINISH = 1,
		NO_MORE_MOVE = 3,
		PLAY_TIME_BOMB_SEQUENCE = 8
	}
}
