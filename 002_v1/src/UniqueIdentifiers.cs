using System;
using UnityEngine;

/// <summary>
/// Ids of this install. The device id is made once and kept in PlayerPrefs, so it stays the same
/// from run to run; there is no advertising id on this machine.
/// </summary>
public class UniqueIdentifiers : IUniqueIDProducer
{
	private const string DEVICE_ID_KEY = "UniqueIdentifiers.DeviceID";

	private static readonly UniqueIdentifiers inst = new UniqueIdentifiers();

	public static UniqueIdentifiers Inst
	{
		get
		{
			return inst;
		}
	}

	public string GetDeviceID()
	{
		string id = PlayerPrefs.GetString(DEVICE_ID_KEY, string.Empty);
		if (string.IsNullOrEmpty(id))
		{
			id = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString(DEVICE_ID_KEY, id);
			PlayerPrefs.Save();
		}
		return id;
	}

	public string GetAdvertisingID()
	{
		return string.Empty;
	}

	public string GetPlatformID()
	{
		return Application.platform.ToString();
	}
}
