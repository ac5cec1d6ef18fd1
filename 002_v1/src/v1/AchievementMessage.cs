namespace v1
{
	/// <summary>
	/// One game event for the achievements: its kind and its data (a level id, a cube type).
	/// </summary>
	public class AchievementMessage
	{
		public AchievementEventDefinition.EventDataType EventType;

		public string Data;

		public AchievementMessage(AchievementEventDefinition.EventDataType eventType, string data)
		{
			EventType = eventType;
			Data = data;
		}
	}
}
