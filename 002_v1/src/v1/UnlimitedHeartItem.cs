using System;
using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// Unlimited hearts (from a sale pack or a reward): while they last, playing takes no ticket.
	/// The map tells the player once per activation (UnlimitedHeartEventAutomaticPopup). Saved
	/// with UserInfo.
	/// </summary>
	[Serializable]
	public class UnlimitedHeartItem
	{
		/// <summary>
		/// File time at which the unlimited hearts end; 0 when the player never had any.
		/// </summary>
		public long endTime;

		/// <summary>
		/// True once the map has told the player of the current activation.
		/// </summary>
		public bool popupShown;

		[XmlIgnore]
		public bool IsActive
		{
			get
			{
				return endTime != 0 && DateTime.Now.ToFileTime() < endTime;
			}
		}

		[XmlIgnore]
		public bool ShouldShowAutomaticPopup
		{
			get
			{
				return IsActive && !popupShown;
			}
		}

		/// <summary>
		/// Adds seconds of unlimited hearts, from now or from the end of those still running.
		/// </summary>
		public void AddDuration(int seconds)
		{
			DateTime from = IsActive ? DateTime.FromFileTime(endTime) : DateTime.Now;
			endTime = from.AddSeconds(seconds).ToFileTime();
			popupShown = false;
		}

		public void ShowAutomaticPopup()
		{
			popupShown = true;
		}
	}
}
