using System.Collections.Generic;

public class SpecialEventConfigList
{
    /// <summary>
    /// If changed, Config will be reload
    /// </summary>
    public int VersionID { get; set; }

    /// <summary>
    /// Starts as an empty list so callers never get null from a fresh instance.
    /// </summary>
    public List<SpecialEventConfigData> ConfigList { get; set; }

    public SpecialEventConfigList()
    {
        ConfigList = new List<SpecialEventConfigData>();
    }
}
