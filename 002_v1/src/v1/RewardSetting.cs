using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// A reward tier chosen by an event's settings, with chances that replace the tier's own when
	/// given (one per pack of the tier, in its order).
	/// </summary>
	public class RewardSetting
	{
		public string tierName;

		public List<int> chances;
	}
}
