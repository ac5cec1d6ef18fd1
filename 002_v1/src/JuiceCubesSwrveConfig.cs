/*
 * A Unity component holding per-platform Swrve settings: app type, game id, API key and extra
 * data.
 */
using UnityEngine;

public class JuiceCubesSwrveConfig : MonoBehaviour {
	public SwrvePlatformConfig[] SwrvePlatformConfigs;
}

[System.Serializable]
public class SwrvePlatformConfig
{
	public string platform;
	public SwrveAppType type;
	public int GameId;
	public string ApiKey;
	public string ExtraData;
}
