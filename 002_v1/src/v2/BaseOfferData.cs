/*
 * Holds the data shared by store offers: the link, button and ribbon styles, priority, image and
 * end date. The end date is parsed from a day-month-year string, and the colors are parsed by enum
 * name. Time checks compare the end date with GoogleTime.LocalGoogleTime when it has a value, and
 * with DateTime.UtcNow otherwise. Subclasses supply the buy action and the slot setup.
 */
using System;
using System.Globalization;
using UnityEngine;
using v1;

namespace v2
{
		public abstract class BaseOfferData
    {
				public string url;
				public GoldStoreSlot.GradStyle? buttonColor;
				public GoldStoreSlot.GradStyle? ribbonColor;
				public int priority;
				public Texture2D image;
				public DateTime endDate;

				public void SetupEndDate(string endDateString)
				{
						DateTime result;
						// If parsing fails, result stays DateTime.MinValue, so the offer is
						// inactive and TimeRemaining is negative. For example, "31-12-2030"
						// parses, but "2030-12-31" does not.
						DateTime.TryParseExact(endDateString, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
						endDate = result;
				}

				public TimeSpan TimeRemaining 
				{
						get { return endDate - GetCurrentTime(); }
				}

				public bool IsActive 
				{
						get { return endDate > GetCurrentTime(); }		
				}

				private DateTime GetCurrentTime()
				{
						DateTime? googleTime = GoogleTime.LocalGoogleTime;

						if (googleTime.HasValue)
						{
								return GoogleTime.LocalGoogleTime.Value;
						}

						return DateTime.UtcNow;
				}

				public void SetupButtonColor(string color)
				{
						buttonColor = ConvertStringToGradStyle(color);
				}

				public void SetupRibbonColor(string color)
				{
						ribbonColor = ConvertStringToGradStyle(color);
				}

				private GoldStoreSlot.GradStyle ConvertStringToGradStyle(string color)
				{
						// The match ignores case, so "green" and "Green" give the same value. An
						// unknown name throws, and the style is then left unset.
						return (GoldStoreSlot.GradStyle) Enum.Parse(typeof(GoldStoreSlot.GradStyle), color, true);
				}

				public abstract void OnBuyButtonPressed(GoldStorePopup popup);

				public abstract void SetupOfferSlot(GoldStoreSlot slot);
    }
}
