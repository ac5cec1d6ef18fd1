// Stand-in for the Fyber SDK for Unity (FyberPlugin), written for this project: every request finds an ad on the next frame (it fails without network); a started ad finishes on a later frame with "CLOSE_FINISHED".
using System;
using System.Collections;
using UnityEngine;

namespace FyberPlugin
{
	public enum AdFormat
	{
		Offerwall,
		RewardedVideo,
		InterstitialVideo,
	}

	public class Fyber
	{
		public static bool Started { get; private set; }

		readonly string appId;
		string securityToken;

		Fyber(string appId)
		{
			this.appId = appId;
		}

		public static Fyber With(string appId)
		{
			return new Fyber(appId);
		}

		public Fyber WithSecurityToken(string securityToken)
		{
			this.securityToken = securityToken;
			return this;
		}

		public void Start()
		{
			Debug.Log("Fyber.Start app " + appId + " token set " + !string.IsNullOrEmpty(securityToken));
			Started = true;
		}
	}

	public static class FyberLogger
	{
		public static bool Enabled { get; private set; }

		/// <summary>
		/// Only records the flag here, whereas Fyber's logger turns the SDK's own log output on or
		/// off.
		/// </summary>
		public static void EnableLogging(bool enable)
		{
			Enabled = enable;
		}
	}

	public class RequestError
	{
		public string Description { get; internal set; }
	}

	public class AdResult
	{
		public AdFormat AdFormat { get; internal set; }
		public string Message { get; internal set; }
	}

	public class Ad
	{
		public AdFormat AdFormat { get; internal set; }
		bool started;

		public void Start()
		{
			Debug.Log("Fyber Ad.Start " + AdFormat);
			if (started)
				return;
			started = true;
			FyberRunner.Run(Play());
		}

		// Raises AdStarted on the next frame and AdFinished (watched to the end) on the frame after.
		IEnumerator Play()
		{
			yield return null;
			FyberCallback.RaiseAdStarted(this);
			yield return null;
			FyberCallback.RaiseAdFinished(new AdResult { AdFormat = AdFormat, Message = "CLOSE_FINISHED" });
		}
	}

	public static class FyberCallback
	{
		public static event Action<Ad> AdAvailable;
		public static event Action<AdFormat> AdNotAvailable;
		public static event Action<RequestError> RequestFail;
		public static event Action<Ad> AdStarted;
		public static event Action<AdResult> AdFinished;

		internal static void RaiseAdAvailable(Ad ad)
		{
			if (AdAvailable != null)
				AdAvailable(ad);
		}

		internal static void RaiseAdNotAvailable(AdFormat format)
		{
			if (AdNotAvailable != null)
				AdNotAvailable(format);
		}

		internal static void RaiseRequestFail(RequestError error)
		{
			if (RequestFail != null)
				RequestFail(error);
		}

		internal static void RaiseAdStarted(Ad ad)
		{
			if (AdStarted != null)
				AdStarted(ad);
		}

		internal static void RaiseAdFinished(AdResult result)
		{
			if (AdFinished != null)
				AdFinished(result);
		}
	}

	public abstract class Requester
	{
		readonly AdFormat format;

		protected Requester(AdFormat format)
		{
			this.format = format;
		}

		/// <summary>
		/// No server is asked here, whereas Fyber requests an ad from its servers. On the next
		/// frame an ad is available unless Fyber.Start was not called or the network is
		/// unreachable.
		/// </summary>
		public void Request()
		{
			Debug.Log("Fyber request " + format);
			FyberRunner.Run(Answer());
		}

		// Answered on the next frame; without Fyber.Start or without network the request fails.
		IEnumerator Answer()
		{
			yield return null;
			if (!Fyber.Started || Application.internetReachability == NetworkReachability.NotReachable)
				FyberCallback.RaiseRequestFail(new RequestError { Description = Fyber.Started ? "No network" : "Fyber SDK not started" });
			else
				FyberCallback.RaiseAdAvailable(new Ad { AdFormat = format });
		}
	}

	public class RewardedVideoRequester : Requester
	{
		RewardedVideoRequester() : base(AdFormat.RewardedVideo)
		{
		}

		public static RewardedVideoRequester Create()
		{
			return new RewardedVideoRequester();
		}
	}

	public class InterstitialRequester : Requester
	{
		InterstitialRequester() : base(AdFormat.InterstitialVideo)
		{
		}

		public static InterstitialRequester Create()
		{
			return new InterstitialRequester();
		}
	}

	public static class User
	{
		static bool? s_Iap;
		static float? s_IapAmount;

		public static string AppVersion { get; private set; }

		public static void SetAppVersion(string version)
		{
			Debug.Log("Fyber User.SetAppVersion " + version);
			AppVersion = version;
		}

		public static bool? GetIap()
		{
			return s_Iap;
		}

		/// <summary>
		/// Only stores and logs the value here, whereas Fyber passes it on as user data for ad
		/// targeting.
		/// </summary>
		public static void SetIap(bool iap)
		{
			Debug.Log("Fyber User.SetIap " + iap);
			s_Iap = iap;
		}

		public static float? GetIapAmount()
		{
			return s_IapAmount;
		}

		public static void SetIapAmount(float amount)
		{
			Debug.Log("Fyber User.SetIapAmount " + amount);
			s_IapAmount = amount;
		}
	}

	// Runs the stand-in's coroutines on a hidden object kept across scenes.
	class FyberRunner : MonoBehaviour
	{
		static FyberRunner s_Runner;

		public static void Run(IEnumerator routine)
		{
			if (s_Runner == null)
			{
				GameObject go = new GameObject("FyberRunner");
				DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<FyberRunner>();
			}
			s_Runner.StartCoroutine(routine);
		}
	}
}
