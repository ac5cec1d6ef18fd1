namespace VirtualPlayer
{
	/// <summary>
	/// One cell of the board as a virtual player sees it.
	/// </summary>
	public interface IGameTile
	{
	}
}
