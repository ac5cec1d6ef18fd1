using System.Collections.Generic;

/// <summary>
/// The limits of rewarded videos: how many a day in all, and each trigger point's own.
/// </summary>
public class VideoAdControllerData
{
	public int TotalTriggerAmountPerday { get; set; }
	public List<VideoAdData> VideoAdDataList { get; set; }

	public VideoAdControllerData()
	{
		VideoAdDataList = new List<VideoAdData>();
	}
}
