namespace v1
{
	/// <summary>
	/// Senders and destinations of the end-of-level popups' messages, by the names those popups
	/// use: the MessageDefinition ids, and for polled destinations the ids SceneStateManager's
	/// back key sends to.
	/// </summary>
	public static class SceneName
	{
		public const int GamePlay = MessageDefinition.GAMESCENE_MANAGER;

		public const int GameScreen = MessageDefinition.GAMESCENE_MANAGER;

		public const int LevelSelect = MessageDefinition.LEVELSELECT_MANAGER;

		// FailConfirmPopup sends as these and polls GameFail (the back key's FailConfirmation).
		public const int GameResume = MessageDefinition.FAILCONFIRMATION_POPUP;

		public const int FailResume = MessageDefinition.FAILCONFIRMATION_POPUP;

		public const int GameFail = MessageDefinition.FAILCONFIRMATION_POPUP;

		// SummaryFailPopup polls this one (the back key's FailPopupSummary).
		public const int Levelselect_popup = MessageDefinition.FAILSUMMARY_POPUP;
	}
}
