namespace VirtualPlayer
{
	/// <summary>
	/// The result of a level a virtual player played.
	/// </summary>
	public class GameStats
	{
		public string LevelName;
		public int Score;
		public int MovesUsed;
	}
}
