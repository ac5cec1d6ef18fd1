using System.Globalization;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The texts the game shows, the language code and its number format. Only the English set
	/// exists: res stays null until Init, code is "en-US".
	/// </summary>
	public static class Localization
	{
		public static LocalizationResources res = null;

		/// <summary>
		/// Language code such as "en-US", "fr-FR", "de-DE", "it-IT" or "ko"; never null.
		/// </summary>
		public static string code = "en-US";

		/// <summary>
		/// Number format for the language, e.g. ToString("N0", Localization.ci). The thread
		/// culture is left as it is.
		/// </summary>
		public static CultureInfo ci = CultureInfo.InvariantCulture;

		/// <summary>
		/// Called by the boot: loads the texts and the number format for code.
		/// </summary>
		public static void Init()
		{
			res = new LocalizationResources();
			ci = new CultureInfo(code);
		}

		/// <summary>
		/// Languages that the bitmap fonts cannot show (Korean) use the TrueType "_kr" twins.
		/// </summary>
		public static bool IsTrueTypeFont()
		{
			return code == "ko";
		}

		/// <summary>
		/// Writes text to the tk2dTextMesh of parent's child and commits it. With a TrueType font
		/// the "[child]_kr" TextMesh and its "shadow" child get the text as well and are shown,
		/// and the bitmap text is hidden unless keepBitmapText. A positive maxLength cuts the text
		/// to that many characters (names).
		/// </summary>
		public static void setLocalizeText(Transform parent, string child, string text, bool keepBitmapText = false, int maxLength = -1)
		{
			if (maxLength > 0 && text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}

			Transform textTransform = parent.Find(child);
			tk2dTextMesh textMesh = textTransform.GetComponent<tk2dTextMesh>();
			textMesh.text = text;
			textMesh.Commit();

			if (IsTrueTypeFont())
			{
				Transform trueTypeTransform = parent.Find(child + "_kr");
				if (trueTypeTransform != null)
				{
					trueTypeTransform.gameObject.SetActive(true);
					trueTypeTransform.GetComponent<TextMesh>().text = text;
					Transform shadow = trueTypeTransform.Find("shadow");
					if (shadow != null)
					{
						shadow.GetComponent<TextMesh>().text = text;
					}
					if (!keepBitmapText)
					{
						textTransform.gameObject.SetActive(false);
					}
				}
			}
		}

		public static void setLocalizeText(Transform parent, string child, string text, int maxLength)
		{
			setLocalizeText(parent, child, text, false, maxLength);
		}
	}
}
