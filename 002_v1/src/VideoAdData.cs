/// <summary>
/// The rewarded video of a trigger point: its reward, cooldown (minutes), shows a day, whether it
/// may be shown again and how many in a row (0: no limit).
/// </summary>
public class VideoAdData
{
	public string Name { get; set; }
	public int CooldownTime { get; set; }
	public string Reward { get; set; }
	public bool IsRepeatable { get; set; }
	public int ShowAmountPerday { get; set; }
	public string TriggerPoint { get; set; }
	public int InARow { get; set; }
}
