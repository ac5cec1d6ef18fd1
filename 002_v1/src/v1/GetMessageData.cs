namespace v1
{
	/// <summary>
	/// Event types of AskPassportPopup's messages, read as MessageData.EventType.
	/// </summary>
	public static class GetMessageData
	{
		public static class MessageType
		{
			// The back key's Close, polled by the popup.
			public const int ClosePopup = (int)SceneStateManager.SceneEvent.Close;

			// To the map: the passport was bought.
			public const int UpdateFullPassport = (int)LEVEL_SELECT_EVENT_TYPE.UPDATE_PASSPORT;

			// To the map: close every popup; the next number after LEVEL_SELECT_EVENT_TYPE's.
			public const int CloseAllPopup = (int)LEVEL_SELECT_EVENT_TYPE.UPDATE_GIFT_ICON + 1;
		}
	}
}
