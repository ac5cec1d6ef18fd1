using System;
using UnityEngine;

namespace v2.ads
{
	/// <summary>
	/// The game's rewarded videos, over an ads mediator (ChartBoostMediator). Init makes the
	/// mediator's object at boot; until then there are no ads. A video watched to the end raises
	/// OnReceiveReward with the reward type of its place.
	/// </summary>
	public static class AdsManager
	{
		private static IAdsMediator mediator;

		public static event Action<string> OnReceiveReward;
		public static event Action<bool> OnVideoAvailability;

		public static void Init()
		{
			// A mediator whose object went with an earlier boot of the engine is made again.
			if (mediator as MonoBehaviour != null)
			{
				return;
			}
			GameObject go = new GameObject("AdsManager");
			UnityEngine.Object.DontDestroyOnLoad(go);
			mediator = go.AddComponent<ChartBoostMediator>();
		}

		public static bool HasVideoAd
		{
			get { return mediator != null && mediator.HasVideoAd; }
		}

		/// <summary>
		/// Whether a video can be shown at this place.
		/// </summary>
		public static bool IsVideoAdReady(string place)
		{
			return mediator != null && mediator.IsVideoAdTriggerAvailable(place);
		}

		/// <summary>
		/// Asks the mediator for a video; the answer comes through OnVideoAvailability.
		/// </summary>
		public static void RequestVideoAds()
		{
			if (mediator == null)
			{
				if (OnVideoAvailability != null) OnVideoAvailability(false);
				return;
			}
			mediator.CheckVideoReward(delegate (bool hasVideo)
			{
				if (OnVideoAvailability != null) OnVideoAvailability(hasVideo);
			});
		}

		/// <summary>
		/// Shows the video of the place; callback gets whether it was watched to the end. A place
		/// without a video answers false at once.
		/// </summary>
		public static void ShowVideoAds(string place, RewardVideoCompleteDelegate callback = null)
		{
			if (!IsVideoAdReady(place))
			{
				if (callback != null) callback(false);
				return;
			}
			mediator.PlayRewardVideo(place, delegate (bool rewardEarned, AdsRewardData rewardData)
			{
				if (rewardEarned && rewardData != null && OnReceiveReward != null)
				{
					OnReceiveReward(rewardData.rewardType);
				}
				if (callback != null) callback(rewardEarned, rewardData);
			});
		}
	}
}
