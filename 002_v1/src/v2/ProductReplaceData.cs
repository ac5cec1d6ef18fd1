using UnityEngine;

namespace v2
{
	/// <summary>
	/// A gold pack shown in the store in place of an old one (oldProductID), with the image of the
	/// campaign's url once downloaded.
	/// </summary>
	public class ProductReplaceData
	{
		public string productID;
		public string oldProductID;
		public string url;
		public Texture2D Image;
	}
}
