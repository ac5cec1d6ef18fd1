using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The rewards given together, as a RewardPackData pack names them.
	/// </summary>
	public class RewardPack
	{
		public string name;

		public List<Reward> rewards = new List<Reward>();
	}
}
