namespace v1
{
	/// <summary>
	/// Senders and receivers of the board objects' messages (MessageData.From / To).
	/// </summary>
	public class MessageTypeEnum
	{
		public enum GameObjectClass
		{
			Cube,
			Move,
			Obstacle,
			Portal
		}
	}
}
