/*
 * Looks up a tag such as "[Title]" by reading the public field of that name on Localization.res
 * through reflection.
 */
using System;
using System.Reflection;

namespace v1
{
	public static class XmlTaglocalization
	{
		public static string GetLocalizationTextFromTag (string tagName)
		{
			string result = string.Empty;
			tagName = tagName.Replace("[", string.Empty).Replace("]", string.Empty);
			if (Localization.res != null) // check for null resource
			{
				// Any failure, such as a missing field or a null value, leaves the empty string.
				try{
					result = Localization.res.GetType ().GetField (tagName).GetValue (Localization.res).ToString ();
				}catch{
				}
			}
			return result;
		}
	}
}
