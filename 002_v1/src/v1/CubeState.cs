/*
 * Wraps a private status enum that only this class itself can use.
 */
namespace v1
{
	public class CubeState
	{
		public CubeState ()
		{
		}
		private enum CubeStatus{
			Idle,
			Jump,
			Happy
		}
	}
}
