/// <summary>
/// The remote config (SwrveConfigManager.LoadedData): bundled as StreamingAssets/ClientConfigData.json
/// and rebuilt over it from the resources the server sends.
/// </summary>
public class ClientConfigData
{
	public SpecialEventConfigList SpecialEventLevelConfig { get; set; }
	public DynamicStoreConfigData DynamicStoreData { get; set; }
	public VideoAdControllerData VideoAdControlData { get; set; }
	public WeekendEventConfigData WeekendEventData { get; set; }
}
