using UnityEngine;

/// <summary>
/// Small flags and counters kept between runs (first-time events, next rate-us level). The static
/// calls go to an IPersistentStorage kept in PlayerPrefs; every write is saved at once.
/// </summary>
public static class PersistentStorage
{
	private static readonly IPersistentStorage storage = new PlayerPrefsStorage();

	public static bool Exists(string key)
	{
		return storage.Exists(key);
	}

	/// <summary>
	/// True only when the key was missing and has now been written.
	/// </summary>
	public static bool SetStringIfNotExist(string key, string value)
	{
		return storage.SetStringIfNotExist(key, value);
	}

	public static string GetString(string key)
	{
		return storage.GetString(key);
	}

	public static bool SetString(string key, string value)
	{
		return storage.SetString(key, value);
	}

	public static int GetInt(string key)
	{
		return storage.GetInt(key);
	}

	public static void SetInt(string key, int value)
	{
		storage.SetInt(key, value);
	}

	private class PlayerPrefsStorage : IPersistentStorage
	{
		public bool Exists(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		public bool SetStringIfNotExist(string key, string value)
		{
			if (PlayerPrefs.HasKey(key))
			{
				return false;
			}
			return SetString(key, value);
		}

		public string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public bool SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
			return true;
		}

		public int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key);
		}

		public void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		public void IncreaseInt(string key, int value)
		{
			SetInt(key, GetInt(key) + value);
		}

		/// <summary>
		/// False, and nothing written, when the count is smaller than value.
		/// </summary>
		public bool DecreaseIntMinZero(string key, int value)
		{
			int current = GetInt(key);
			if (current < value)
			{
				return false;
			}
			SetInt(key, current - value);
			return true;
		}

		public void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
			PlayerPrefs.Save();
		}

		public void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
	}
}
