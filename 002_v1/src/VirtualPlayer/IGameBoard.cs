namespace VirtualPlayer
{
	/// <summary>
	/// The board as a virtual player sees it.
	/// </summary>
	public interface IGameBoard
	{
		/// <summary>
		/// Told of each possible move as it is found.
		/// </summary>
		delegate void OnNewMoveFoundDelegate(IGameTile from, IGameTile to);
	}
}
