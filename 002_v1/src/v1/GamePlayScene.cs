namespace v1
{
	/// <summary>
	/// Event numbers of the game scene's messages, by the names FailConfirmPopup uses: GameEvent
	/// and FailEvent.Retry are sent to GameSceeneManager (MessageReciever: 1 resumes, 8 plays the
	/// time bomb, 10 the boss's win); FailEvent.EndGame is what the back key sends to the fail
	/// confirmation (SceneEvent.Close).
	/// </summary>
	public static class GamePlayScene
	{
		public enum GameEvent
		{
			TimeBomb = 8,
			DefeatBossLose = 10,
		}

		public enum FailEvent
		{
			Retry = 1,
			EndGame = SceneStateManager.SceneEvent.Close,
		}
	}
}
