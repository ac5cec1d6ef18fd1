using System;

namespace v1
{
	/// <summary>
	/// When a heart last went to a friend (UTC).
	/// </summary>
	public class AlreadySentHeartList
	{
		public string facebookId;
		public DateTime LastSendingTime;
	}
}
