using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

namespace Core
{
	/// <summary>
	/// The promotions of the year (XMas, Valentine...), read from Resources/PromotionData.xml: the
	/// one whose dates include a time. Also known as PromotionData (PromotionAliases.cs).
	/// </summary>
	public class PromotionData
	{
		public const string RESOURCE_NAME = "PromotionData";

		private static PromotionData instance;

		public static PromotionData inst
		{
			get
			{
				if (instance == null)
				{
					instance = new PromotionData();
				}
				return instance;
			}
		}

		public List<PromotionEvent> Events { get; private set; }

		private PromotionData()
		{
			Events = new List<PromotionEvent>();
			TextAsset text = Resources.Load(RESOURCE_NAME, typeof(TextAsset)) as TextAsset;
			if (text != null)
			{
				Events = XML.DeserializeObject<List<PromotionEvent>>(text.text);
			}
		}

		/// <summary>
		/// The promotion running at the time (UTC); null when none is.
		/// </summary>
		public PromotionEvent GetPromotionEventByTime(DateTime time)
		{
			return Events.Find(e => e.StartDate <= time && time < e.EndDate);
		}
	}
}
