// Not a stand-in of its own: how the stand-ins read what the user gives them as JSON files in the --data folder (Application.persistentDataPath).
using System.IO;
using Newtonsoft.Json;

public static class UserFiles
{
	/// <summary>The file's JSON as T; default (null) when the user gave no such file.</summary>
	public static T Read<T>(string name)
	{
		string file = Path.Combine(UnityEngine.Application.persistentDataPath, name);
		return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : default(T);
	}
}
