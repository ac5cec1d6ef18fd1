namespace v1
{
	/// <summary>
	/// A link from a finished TransitionNode to the node it starts next.
	/// </summary>
	public class TargetNode
	{
		public TransitionNode node;
		public int loop;
		public bool resetLoop;
		public string tag;
	}
}
