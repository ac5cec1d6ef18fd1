namespace VirtualPlayer
{
	/// <summary>
	/// One statistic gathered while a virtual player played: a name and a count.
	/// </summary>
	public class CollectedStat
	{
		public string Name;
		public int Count;
	}
}
