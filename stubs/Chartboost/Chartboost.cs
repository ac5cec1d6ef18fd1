// Stand-in for the Chartboost SDK for Unity (ChartboostSDK: Chartboost, CBLocation, CBImpressionError), written for this project: a rewarded video is always available; shown, it completes on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		Internal = 0,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure,
		NoAdFound,
		SessionNotStarted,
		ImpressionAlreadyVisible,
		NoHostActivity,
		UserCancellation,
		InvalidLocation,
		VideoUnAvailable,
		VideoIdMissing,
		ErrorPlayingVideo,
		InvalidResponse,
		AssetsDownloadFailure,
		ErrorCreatingView,
		ErrorDisplayingView,
		PrefetchingIncomplete,
	}

	public class CBLocation
	{
		static readonly Dictionary<string, CBLocation> s_Locations = new Dictionary<string, CBLocation>();

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}

		public static CBLocation locationFromName(string name)
		{
			CBLocation location;
			if (!s_Locations.TryGetValue(name, out location))
			{
				location = new CBLocation(name);
				s_Locations[name] = location;
			}
			return location;
		}

		public static readonly CBLocation Default = locationFromName("Default");
		public static readonly CBLocation HeartRefillPopup = locationFromName("HeartRefillPopup");
		public static readonly CBLocation FailPopup = locationFromName("FailPopup");
		public static readonly CBLocation DailyRewardPopup = locationFromName("DailyRewardPopup");
	}

	public class Chartboost : MonoBehaviour
	{
		// Stand-in settings: the reward a completed video gives, and whether the viewer watches it to the end.
		public static int RewardAmount = 1;
		public static bool WatchToEnd = true;

		static bool s_AutoCache = true;
		static Chartboost s_Runner;

		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;
		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action didPauseClickForConfirmation;
		public static event Action<CBLocation> willDisplayVideo;

		public static void setAutoCacheAds(bool autoCacheAds)
		{
			Debug.Log("Chartboost.setAutoCacheAds " + autoCacheAds);
			s_AutoCache = autoCacheAds;
		}

		public static bool getAutoCacheAds()
		{
			return s_AutoCache;
		}

		/// <summary>
		/// Always true here, even before any setup call, whereas the Chartboost SDK reports whether
		/// it has finished initializing.
		/// </summary>
		public static bool isInitialized()
		{
			return true;
		}

		/// <summary>
		/// Always true for any location here, whereas Chartboost answers whether a rewarded video
		/// is cached for that location.
		/// </summary>
		public static bool hasRewardedVideo(CBLocation location)
		{
			return true;
		}

		/// <summary>
		/// Here didCacheRewardedVideo is raised at once, inside this call, whereas Chartboost
		/// downloads the video first and raises it later.
		/// </summary>
		public static void cacheRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost.cacheRewardedVideo " + location);
			if (didCacheRewardedVideo != null)
				didCacheRewardedVideo(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost.showRewardedVideo " + location);
			if (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo(location))
				return;
			if (s_Runner == null)
			{
				GameObject go = new GameObject("Chartboost");
				DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<Chartboost>();
			}
			s_Runner.StartCoroutine(s_Runner.PlayVideo(location));
		}

		// The video plays over the next frames: it is displayed, then completed (when watched to the end) and closed.
		IEnumerator PlayVideo(CBLocation location)
		{
			yield return null;
			if (willDisplayVideo != null)
				willDisplayVideo(location);
			yield return null;
			if (WatchToEnd && didCompleteRewardedVideo != null)
				didCompleteRewardedVideo(location, RewardAmount);
			if (didCloseRewardedVideo != null)
				didCloseRewardedVideo(location);
			if (didDismissRewardedVideo != null)
				didDismissRewardedVideo(location);
			if (s_AutoCache && didCacheRewardedVideo != null)
				didCacheRewardedVideo(location);
		}
	}
}
