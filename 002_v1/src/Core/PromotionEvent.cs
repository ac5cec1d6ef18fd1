using System;
using System.Xml.Serialization;

namespace Core
{
	/// <summary>
	/// A promotion: its name ("XMas", "Valentine") and the dates it runs between (UTC).
	/// </summary>
	public class PromotionEvent
	{
		[XmlAttribute]
		public string EventName;

		[XmlAttribute]
		public DateTime StartDate;

		[XmlAttribute]
		public DateTime EndDate;
	}
}
