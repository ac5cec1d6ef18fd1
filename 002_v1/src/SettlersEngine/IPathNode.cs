namespace SettlersEngine
{
	/// <summary>
	/// For use with the A* Pathfinding algorithm
	/// </summary>
	public interface IPathNode<TUserContext> 
	{     
		/// <summary>
		/// Walkability depends on the context passed in, not only on the node.
		/// </summary>
		bool IsWalkable(TUserContext inContext);
	}
}
