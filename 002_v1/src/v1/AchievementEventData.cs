namespace v1
{
	/// <summary>
	/// One condition of an achievement: Target events of a kind (with that Data, or any when
	/// Data is empty), and how many have been counted.
	/// </summary>
	public class AchievementEventData
	{
		public AchievementEventDefinition.EventDataType EventType;

		public string Data = "";

		public int Target = 1;

		public int Progress;
	}
}
