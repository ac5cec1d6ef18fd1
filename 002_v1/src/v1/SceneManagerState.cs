namespace v1
{
	/// <summary>
	/// Message addresses of the scenes; the game scene takes the messages sent to 4.
	/// </summary>
	public enum SceneManagerState
	{
		PROCESS_BOARD = 4
	}
}
