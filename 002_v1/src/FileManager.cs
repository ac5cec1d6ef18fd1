using System.IO;
using JsonFx.Json;
using UnityEngine;
using io;

/// <summary>
/// Files of the game: those shipped with the app (StreamingAssets) and JSON saved to the
/// player's data folder.
/// </summary>
public static class FileManager
{
	/// <summary>
	/// The text of a file shipped with the app; null when it is missing.
	/// </summary>
	public static string LoadAppFile(string fileName)
	{
		string path = Path.Combine(Application.streamingAssetsPath, fileName);
		if (!File.Exists(path))
		{
			Debug.LogError("FileManager.LoadAppFile: " + path + " is missing");
			return null;
		}
		return File.ReadAllText(path);
	}

	/// <summary>
	/// Saves the object's public fields and properties as JSON in persistentDataPath/name.json,
	/// encrypted with the game's password when asked.
	/// </summary>
	public static void SaveJson(object data, string fileName, bool encrypt)
	{
		string json = JsonWriter.Serialize(data);
		if (encrypt)
		{
			json = StringCipher.Encrypt(json, IOManager.PASSWORD);
		}
		File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName + ".json"), json);
	}
}
