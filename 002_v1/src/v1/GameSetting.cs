namespace v1
{
	/// <summary>
	/// The settings of the running game. Callers only ask whether they are there (GoogleTime
	/// fetches the server clock once they are); the values themselves are in GameConfig.
	/// </summary>
	public class GameSetting
	{
		private static GameSetting instance;

		public static GameSetting inst
		{
			get
			{
				if (instance == null && GameConfig.inst != null)
				{
					instance = new GameSetting();
				}
				return instance;
			}
		}
	}
}
