using System;
using System.IO;
using System.Linq;
using Host;
using io;
using UnityEngine;
using v1;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Saved data (IOManager over XMLThreadSafe), the XML class, FileVersionData at boot and
	/// Localization.
	/// </summary>
	public class FoundationTests
	{
		private static string UserFile(string name)
		{
			// The editor's save folder: <dataPath>/../../Documents/FruitCrush.
			return Path.Combine(TestBoot.DataFolder, "Documents", "FruitCrush", name);
		}

		private static AccountData Account(string id)
		{
			AccountData data = new AccountData();
			data.AccountId = id;
			data.SocialName = "Tester";
			return data;
		}

		/// <summary>
		/// A text object as the popup prefabs hold them.
		/// </summary>
		private static Transform Text(Transform parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent);
			go.AddComponent<tk2dTextMesh>();
			return go.transform;
		}

		/// <summary>
		/// Frames are stepped between sleeps so a callback delivered on a frame can arrive. After
		/// 300 tries (about 3 s of sleep) the test fails instead of hanging.
		/// </summary>
		private static @async.Result SaveInBackground(string name, object data, bool encrypted)
		{
			@async.Result? result = null;
			IOManager.Instance.SaveUserXMLFileAsync(name, data, "", encrypted, r => result = r);
			for (int i = 0; i < 300 && result == null; i++)
			{
				System.Threading.Thread.Sleep(10);
				GameHost.Frames(1);
			}
			Assert.True(result.HasValue, "the save never reported");
			return result.Value;
		}

		[Fact]
		public void PlainSaveLoadsBack()
		{
			TestBoot.Boot();
			Assert.True(IOManager.Instance.SaveUserXMLFile("account.xml", Account("A-17")));

			// Plain XML from the first byte (no byte order mark).
			Assert.StartsWith("<?xml", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(UserFile("account.xml")), 0, 5));
			// A save that completes leaves no backup file behind.
			Assert.False(File.Exists(UserFile("account.xml.backup")));
			AccountData loaded = IOManager.Instance.LoadUserXMLFile<AccountData>("account.xml");
			Assert.Equal("A-17", loaded.AccountId);
			Assert.Equal("Tester", loaded.SocialName);
		}

		[Fact]
		public void EncryptedBackgroundSaveLoadsBack()
		{
			TestBoot.Boot();
			Assert.Equal(@async.Result.Ok, SaveInBackground("account.dat", Account("A-42"), true));

			string text = File.ReadAllText(UserFile("account.dat"));
			// The encrypted file must not open with an XML declaration, nor hold the id in clear.
			Assert.DoesNotContain("xml", text.Substring(0, 5));
			Assert.DoesNotContain("A-42", text);
			Assert.Equal("A-42", IOManager.Instance.LoadUserXMLFile<AccountData>("account.dat", true).AccountId);
		}

		[Fact]
		public void BackgroundSavesKeepTheLastOneAskedFor()
		{
			TestBoot.Boot();
			@async.Result? first = null;
			// The first save is still pending when the second is queued. Both must report Ok, and
			// the file must end up holding the second.
			IOManager.Instance.SaveUserXMLFileAsync("order.xml", Account("first"), "", false, r => first = r);
			Assert.Equal(@async.Result.Ok, SaveInBackground("order.xml", Account("second"), false));

			Assert.Equal(@async.Result.Ok, first);
			Assert.Equal("second", IOManager.Instance.LoadUserXMLFile<AccountData>("order.xml").AccountId);
		}

		[Fact]
		public void BackgroundSaveWithoutDataIsInvalid()
		{
			TestBoot.Boot();
			// Null data is rejected and no file is written.
			Assert.Equal(@async.Result.Invalid, SaveInBackground("nothing.xml", null, false));
			Assert.False(File.Exists(UserFile("nothing.xml")));
		}

		[Fact]
		public void InterruptedSaveIsRecoveredFromTheBackup()
		{
			TestBoot.Boot();
			IOManager.Instance.SaveUserXMLFile("progress.xml", Account("good"));
			// A write cut off after the old file became the backup: the main file is partial.
			string path = UserFile("progress.xml");
			// The good file becomes the backup, and the main file is cut off mid-element.
			File.Move(path, path + ".backup");
			File.WriteAllText(path, "<?xml version=\"1.0\"?><AccountData><AccountId>ha");

			// The main file does not parse, so the value must come from the backup.
			Assert.Equal("good", IOManager.Instance.LoadUserXMLFile<AccountData>("progress.xml").AccountId);

			// The next save completes and drops the backup.
			Assert.True(IOManager.Instance.SaveUserXMLFile("progress.xml", Account("newer")));
			Assert.False(File.Exists(path + ".backup"));
			Assert.Equal("newer", IOManager.Instance.LoadUserXMLFile<AccountData>("progress.xml").AccountId);
		}

		[Fact]
		public void UnreadableSaveGivesDefaultDataAndIsReported()
		{
			TestBoot.Boot();
			Directory.CreateDirectory(Path.GetDirectoryName(UserFile("broken.dat")));
			// Encrypted with a different pass, so reading fails. The load must give default data,
			// whose AccountId is NoId.
			File.WriteAllText(UserFile("broken.dat"), StringCipher.Encrypt("<?xml version=\"1.0\"?><AccountData />", "another pass"));
			// Counted first, so only the one new report is checked.
			int reports = ServerDebugLogManager.GetInstance().logs.Count;

			AccountData loaded = IOManager.Instance.LoadUserXMLFile<AccountData>("broken.dat", true);

			Assert.Equal("NoId", loaded.AccountId);
			ServerDebugLogManager.LogEntry last = ServerDebugLogManager.GetInstance().logs.Last();
			Assert.Equal(reports + 1, ServerDebugLogManager.GetInstance().logs.Count);
			Assert.Equal(ServerDebugLogManager.LogType.CANT_DESERIALIZE, last.type);
			Assert.Contains("broken.dat", last.message);

			// A save cut down to a few characters.
			File.WriteAllText(UserFile("broken.dat"), "<?x");
			// Too short to decrypt or parse, yet it still gives default data rather than throwing.
			Assert.Equal("NoId", IOManager.Instance.LoadUserXMLFile<AccountData>("broken.dat", true).AccountId);
		}

		[Fact]
		public void BundledFileVersionDataReadsByTypeName()
		{
			// No boot is needed: the bundled XML is read and deserialized by its type name.
			string xml = XML.LoadAppBundleXML("FileVersionData.xml");
			FileVersionData data = XML.DeserializeObject(xml, "v1.FileVersionData") as FileVersionData;

			Assert.NotNull(data);
			Assert.Equal(5, data.targetNo);
			Assert.Equal("en-US", data.clientInfo.locale);
			string again = XML.SerializeObject(data, "v1.FileVersionData");
			Assert.StartsWith("<?xml", again, StringComparison.Ordinal);
			Assert.Equal(data.targetGroupVersion, XML.DeserializeObject<FileVersionData>(again).targetGroupVersion);
			// A bundled file that is missing gives an empty string.
			Assert.Equal(string.Empty, XML.LoadAppBundleXML("NoSuchFile.xml"));
		}

		[Fact]
		public void BootPrefersTheUserCopyOfFileVersionData()
		{
			TestBoot.Boot();
			// The first boot saved the user copy.
			FileVersionData user = XML.DeserializeObject<FileVersionData>(XML.LoadUserXML("FileVersionData.xml"));
			// 9 differs from the bundled 5, so it is clear which copy the boot chose.
			user.targetNo = 9;
			XML.CreateUserXML("FileVersionData.xml", XML.SerializeObject(user));

			// Boots again without clearing the data folder, so the edited user copy survives.
			TestBoot.Boot(false);

			Assert.Equal(9, FileVersionData.local.targetNo);
			Assert.Equal(5, FileVersionData.asset.targetNo);
		}

		[Fact]
		public void LocalizedTextIsCommittedAndNamesAreCut()
		{
			TestBoot.Boot();
			Transform node = new GameObject("Popup").transform;
			Text(node, "Title");
			Text(node, "Name");

			Localization.setLocalizeText(node, "Title", Localization.res.RewardTitle.ToUpper());
			// Cut to 11 characters: "#1  JONATHA" is the first 11 of the given text.
			Localization.setLocalizeText(node, "Name", "#1  JONATHAN SMITH", 11);

			Assert.Equal(new LocalizationResources().RewardTitle.ToUpper(), node.Find("Title").GetComponent<tk2dTextMesh>().CommittedText);
			Assert.Equal("#1  JONATHA", node.Find("Name").GetComponent<tk2dTextMesh>().text);
			Assert.Equal(Localization.res.Download, XmlTaglocalization.GetLocalizationTextFromTag("[Download]"));
			// Localization.ci groups thousands with commas, e.g. 1234567 gives 1,234,567.
			Assert.Equal("1,234,567", 1234567.ToString("N0", Localization.ci));
		}

		[Fact]
		public void TrueTypeLanguageFillsTheTwinAndItsShadow()
		{
			TestBoot.Boot();
			Transform node = new GameObject("Popup").transform;
			Transform bitmap = Text(node, "Text");
			Transform twin = new GameObject("Text_kr").transform;
			twin.SetParent(node);
			twin.gameObject.AddComponent<TextMesh>();
			Transform shadow = new GameObject("shadow").transform;
			shadow.SetParent(twin);
			shadow.gameObject.AddComponent<TextMesh>();
			// The twin starts hidden; it must be shown by the call.
			twin.gameObject.SetActive(false);
			string code = Localization.code;
			Localization.code = "ko";
			try
			{
				Localization.setLocalizeText(node, "Text", "안녕");
			}
			finally
			{
				// Localization.code is static, so it is restored even if the call throws, or later
				// tests would run in Korean.
				Localization.code = code;
			}

			// Korean goes to the TextMesh twin Text_kr and its shadow child, and the tk2d text is
			// hidden.
			Assert.True(twin.gameObject.activeSelf);
			Assert.False(bitmap.gameObject.activeSelf);
			Assert.Equal("안녕", twin.GetComponent<TextMesh>().text);
			Assert.Equal("안녕", twin.Find("shadow").GetComponent<TextMesh>().text);
		}
	}
}
