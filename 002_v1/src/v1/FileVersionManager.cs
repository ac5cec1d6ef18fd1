using UnityEngine;

namespace v1
{
	public class FileVersionManager : MonoBehaviour
	{
		public FileVersionManager ()
		{
		}

		/// <summary>
		/// Loads the XMLby version.
		/// </summary>
		/// <returns>The XMLby version.</returns>
		/// <param name="filename">Filename.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T LoadXMLbyVersion<T>(string filename)
		{
			string xml = XML.LoadAppBundleXML(filename);
			if(xml != string.Empty)
			{
				// A result of another type throws here, unlike the "as" casts in FileVersionData.
				return (T)XML.DeserializeObject (xml, typeof(T).ToString());
			}
			return default(T);
		}
	}
}
