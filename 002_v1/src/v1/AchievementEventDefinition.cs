namespace v1
{
	/// <summary>
	/// The kinds of game events that count towards achievements.
	/// </summary>
	public class AchievementEventDefinition
	{
		public enum EventDataType
		{
			// Data: the level id.
			Attain3Stars,
			// Data: the id of the level unlocked.
			UnlockLevel,
			// Data: the CubeType name of a cube sliced.
			SliceCubes
		}
	}
}
