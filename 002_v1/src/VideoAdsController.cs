using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// The limits on rewarded videos from the remote config (VideoAdControlConfig): a total per day,
/// and per trigger point a count per day, a cooldown in minutes, an optional number in a row and
/// whether it repeats. The counts are kept in PlayerPrefs. Videos play through FyberAdsManager;
/// one watched to the end raises OnRecieveReward with the reward of its trigger.
/// </summary>
public class VideoAdsController
{
	/// <summary>
	/// Listeners of the reward type of a video watched to the end.
	/// </summary>
	public class RecieveRewardEvent
	{
		private readonly List<Action<string>> listeners = new List<Action<string>>();

		public void AddListener(Action<string> call)
		{
			listeners.Add(call);
		}

		public void RemoveListener(Action<string> call)
		{
			listeners.Remove(call);
		}

		public void Invoke(string rewardType)
		{
			foreach (Action<string> call in listeners.ToArray())
			{
				call(rewardType);
			}
		}
	}

	private const string KEY = "VideoAdsController/";

	private static VideoAdsController instance;

	public static VideoAdsController GetInstance()
	{
		if (instance == null)
		{
			instance = new VideoAdsController();
			instance.InitLoadingData();
		}
		return instance;
	}

	public RecieveRewardEvent OnRecieveReward = new RecieveRewardEvent();

	private VideoAdControllerData controlData;

	/// <summary>
	/// Reads the limits of the loaded remote config (none when it has no video section).
	/// </summary>
	public void InitLoadingData()
	{
		ClientConfigData config = SwrveConfigManager.GetInstance().LoadedData;
		controlData = config != null ? config.VideoAdControlData : null;
	}

	private VideoAdData FindSlot(string triggerPoint)
	{
		if (controlData == null || controlData.VideoAdDataList == null)
		{
			return null;
		}
		return controlData.VideoAdDataList.Find(d => d.TriggerPoint == triggerPoint);
	}

	private static string Today
	{
		get { return DateTime.UtcNow.ToString("yyyyMMdd"); }
	}

	private static int CountToday(string name)
	{
		return PlayerPrefs.GetInt(KEY + name + "/" + Today, 0);
	}

	/// <summary>
	/// Whether a video may be shown at the trigger point now; inARow is how many the player has
	/// just watched in a row there.
	/// </summary>
	public bool IsVideoAdReady(string triggerPoint, string inARow)
	{
		VideoAdData slot = FindSlot(triggerPoint);
		if (slot == null)
		{
			return false;
		}
		if (CountToday("Total") >= controlData.TotalTriggerAmountPerday || CountToday(triggerPoint) >= slot.ShowAmountPerday)
		{
			return false;
		}
		if (!slot.IsRepeatable && PlayerPrefs.HasKey(KEY + triggerPoint + "/Last"))
		{
			return false;
		}
		int watchedInARow;
		if (slot.InARow > 0 && int.TryParse(inARow, out watchedInARow) && watchedInARow >= slot.InARow)
		{
			return false;
		}
		string last = PlayerPrefs.GetString(KEY + triggerPoint + "/Last", string.Empty);
		return last == string.Empty || DateTime.UtcNow >= new DateTime(long.Parse(last), DateTimeKind.Utc).AddMinutes(slot.CooldownTime);
	}

	/// <summary>
	/// Plays the video of the trigger point. Watched to the end, it raises OnRecieveReward with
	/// rewardType (the trigger's own reward when empty) and, with countShow, counts toward the
	/// limits.
	/// </summary>
	public void TriggerVideoAds(string triggerPoint, string rewardType, bool countShow)
	{
		VideoAdData slot = FindSlot(triggerPoint);
		string reward = !string.IsNullOrEmpty(rewardType) ? rewardType : slot != null ? slot.Reward : string.Empty;
		if (FyberAdsManager.Instance == null)
		{
			return;
		}
		FyberAdsManager.Instance.PlayRewardVideo(triggerPoint, delegate (bool rewardEarned, AdsRewardData rewardData)
		{
			if (!rewardEarned)
			{
				return;
			}
			if (countShow)
			{
				PlayerPrefs.SetInt(KEY + "Total/" + Today, CountToday("Total") + 1);
				PlayerPrefs.SetInt(KEY + triggerPoint + "/" + Today, CountToday(triggerPoint) + 1);
				PlayerPrefs.SetString(KEY + triggerPoint + "/Last", DateTime.UtcNow.Ticks.ToString());
				PlayerPrefs.Save();
			}
			OnRecieveReward.Invoke(reward);
		});
	}
}
