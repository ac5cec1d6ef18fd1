/*
 * Holds XML-serialized version and client settings in two static copies: a user copy (local) and
 * an app-bundle copy (asset). Load reads both and uses the bundle copy when there is no user copy.
 * It then overwrites the client info from the environment and shows the bundle's target and
 * version in a debug console text. Save writes local, or a default instance, back to the user XML.
 */
using System;

using UnityEngine;

using System.Xml.Serialization;

namespace v1
{
	public class FileVersionData
	{

		[XmlIgnore]
		public static FileVersionData local = null;
		[XmlIgnore]
		public static FileVersionData asset = null;

		public int targetNo = 5;
		public int targetGroupVersion = 1;

		public ClientInfo clientInfo = new ClientInfo();

		public bool debug = true;
		public bool loadAll = true;

		public class ClientInfo
		{
			public string platform = "iOS";

			public string market = "AppStore";
			public string carrier = "AIS";
			public string locale = "en-US";
		}

		public FileVersionData ()
		{
		}
		
		public void UpdateClientInfo()
		{
			// Each Load replaces whatever debug flag and client info came from the XML with the
			// build type, "Common", and empty strings.
			debug = Debug.isDebugBuild;

			this.clientInfo.platform = "Common";

			this.clientInfo.market = string.Empty;
			this.clientInfo.carrier = string.Empty;
			this.clientInfo.locale = string.Empty;
		}

		public static void Load()
		{
			StatusText.AddStatusText("FileVersionData.Load");
			local = LoadFromLocal ();
			asset = LoadFromAsset ();

			// If there is no FileVersionData in Library, use one in StreamingAsset
			if (local == null)
			{
				// local and asset are then the same object, so the UpdateClientInfo call below
				// changes the bundle copy as well.
				local = asset;
			}

			// Update environment data
			local.UpdateClientInfo ();

			PrintDebug ();
		}

		public static FileVersionData LoadFromLocal()
		{	
			string xml = XML.LoadUserXML ("FileVersionData.xml");
			// An empty result yields null, which Load treats as having no user copy.
			if(xml != string.Empty)
			{
				// If the deserialized object is not a FileVersionData, the `as` cast gives null.
				return XML.DeserializeObject (xml, "v1.FileVersionData") as FileVersionData;
			}
			return null;
		}

		/// <summary>
		/// Loads from appbundle.
		/// </summary>
		/// <returns>The from appbundle.</returns>
		public static FileVersionData LoadFromAsset()
		{	
			string xml = XML.LoadAppBundleXML ("FileVersionData.xml");
			if(xml != string.Empty)
			{
				return XML.DeserializeObject (xml, "v1.FileVersionData") as FileVersionData;
			}
			return null;
		}

		public static void Save()
		{	
			// With no copy loaded, a default instance is written instead of local.
			string xml = (local != null) ? XML.SerializeObject (local, "v1.FileVersionData") : XML.SerializeObject (new FileVersionData (), "v1.FileVersionData");
			XML.CreateUserXML ("FileVersionData.xml", xml);
			PrintDebug ();
		}

		public static void PrintDebug()
		{
			// Only the bundle copy is displayed, so nothing is shown until it has loaded.
			if (asset == null)
				return;
			// Show Bundle Data 
			GameObject go = GameObject.Find("DebugConsole");
			if(go != null)
			{
				go.GetComponent<GUIText>().material.color = Color.black;
				// With the default values this shows "Target:5 Version:1".
				go.GetComponent<GUIText>().text ="Target:"+ asset.targetNo + " Version:" + asset.targetGroupVersion;
			}
		}
	}
}
