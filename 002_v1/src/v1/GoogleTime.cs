using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using JsonFx.Json;
namespace v1 {
	/// <summary>
	/// Keeps a UTC clock from a server Date header and advances it each frame, and looks up the
	/// player's country from a web service.
	/// </summary>
	public class GoogleTime : MonoBehaviour
	{
		public class GetCountryJson
		{
			public string latitude;
			public string longtitude;
			public Address address;
		}

		public class Address
		{
			public string continent;
			public string country;
	        public string country_code;
		}

		public static DateTime? LocalGoogleTime = null;
		public static string CountryCode =string.Empty;
		public static bool IsCountryPass = false;

		public static GoogleTime inst;
		/// <summary>
		/// The clock is fetched again once it has run 1800 seconds past the last fetch.
		/// </summary>
		private const int TIME_EXPIRE_SECONDS = 1800;     // 30 minutes

		private bool isChecking;
		private bool isCountryChecking;
	    private int numOfFailConnect = 10;
		private string country;
		private DateTime lastCheckTime;
		public System.Action<bool> successEventCallBack;
		public System.Action<bool> successEventLocationCallBack;
		public event Action<string> UpdateLocation;

	    private void Start()
		{
			StatusText.AddStatusText ("GoogleTime.Start");
			if (inst == null)
			{
			    inst = this;
			}
			// The country is looked up once at start; the answer sets IsCountryPass.
			CheckGoogleLocation(delegate { });
		}

		private void Update()
		{
			// While offline the clock is not advanced, so time spent offline is missing from it
			// until the next fetch.
			if (!NetworkChecker.inst.IsInternetReachable())
		    {
		        return;
		    }

			if (LocalGoogleTime != null)
			{
				// Time.deltaTime is scaled game time, so a changed time scale makes this clock
				// drift from real time.
				LocalGoogleTime = LocalGoogleTime.Value.AddSeconds(Time.deltaTime);
			}

			if (CountryCode == string.Empty &&  !isCountryChecking)
			{
				StartCoroutine(CheckingLocation ());
			}

			// Checked against lastCheckTime, which is only set after a successful fetch;
			// isChecking keeps a second fetch from starting while one is running.
			if (LocalGoogleTime == null || LocalGoogleTime >= lastCheckTime.AddSeconds(TIME_EXPIRE_SECONDS))
			{
				if (GameSetting.inst != null && !isChecking)
				{
					CheckServerTime();
					isChecking = true;
				}
			}
		}

		public bool IsLocalTimeMeetPromotion()
		{
			if (PromotionData.inst != null)
			{
				var promotionEvent = PromotionData.inst.GetPromotionEventByTime(DateTime.UtcNow);
				return ( promotionEvent != null);
			}
			return false;
		}

		public void CheckServerTime(System.Action<bool> callback)
		{
			if (!NetworkChecker.inst.IsInternetReachable())
			{
				if (callback != null)
				{
					callback(false);
				}
				return;
			}
			isChecking = true;
			CheckServerTime();
			// Set after the fetch starts; this works only because the fetch callback runs later,
			// not within this call.
			this.successEventCallBack = callback;
		}

		private void OnApplicationPause(bool paused)
		{
			if (!paused)
			{
				// Both times are UTC. An expired clock is fetched again on the next Update, as the
				// check time is moved back by the expiry.
				if ((DateTime.UtcNow - lastCheckTime).TotalSeconds > TIME_EXPIRE_SECONDS)
				{
					lastCheckTime = lastCheckTime.AddSeconds(-TIME_EXPIRE_SECONDS);
				}
			}
		}

		private void CheckServerTime()
		{
			StartCoroutine(CheckingLocation());
			ServerUserManager.inst.CheckServerStatus((success,result) => {
				string date;
				DateTime newTime;
				// The Date header is parsed and turned into UTC; an answer without one that parses
				// counts as a failed fetch.
				if (success && result.ResponseHeaders.TryGetValue("DATE", out date) && DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out newTime))
				{
					LocalGoogleTime = newTime.ToUniversalTime();
					lastCheckTime = DateTime.UtcNow;
					isChecking = false;
					if (successEventCallBack != null)
					{
						successEventCallBack(true);
					}
				}
				else
				{
					Debug.LogError("Error while getting Google Time >> " + result.Body);
					isChecking = false;
					if (successEventCallBack != null)
					{
						successEventCallBack(false);
					}
				}
				// The callback fires at most once per fetch and is cleared whether or not the
				// fetch worked.
				successEventCallBack = null;
			});
		}

		private IEnumerator CheckingLocation()
		{
			// This flag stays set once the fail count reaches zero, so Update starts no more
			// lookups; offline it is cleared at once, and Update looks up again once online.
			isCountryChecking = true;
			if(NetworkChecker.inst.IsInternetReachable() && numOfFailConnect > 0)
			{
				// The country lookup service is the game's server (GameConfig.ServerAddress).
				WWW www = new WWW(GameConfig.inst.ServerAddress + "/json");
				float timeout = 10.0f;
				if (GameConfig.inst != null) {
					timeout = GameConfig.inst.Timeout;
				}
				// Waits for the request to finish or for the timeout, counting down in scaled
				// frame time; a request that times out stays not done and goes to the failure
				// branch.
				while (!www.isDone) {
					timeout -= Time.deltaTime;
					if(timeout < 0f) {
						break;
	                }
					yield return null; 
				}
				// Only requests that report an error use up one of the 10 tries; a timeout with no
				// error does not.
				if(www.error != null)
					numOfFailConnect--;

				if(www != null && www.isDone && string.IsNullOrEmpty(www.error) && www.text != string.Empty)
				{
					var json = JsonReader.Deserialize<GetCountryJson>(www.text) ;
					var IOS_LAUNCH_COUNTRY = "US,CA,LATAM,HK,TW,GB,GR,DE,ES,IT,RU,FR,LU,AU,NZ,IE,AT,CH,BE,ZA,NL,PT,NO,FI,DK,IL,EE(CZ/PL/HU/SK/RO),";
					CountryCode = json.address.country_code;

					// The event gets the new country value.
					if(country == string.Empty || country != json.address.country)
					{
						if (this.UpdateLocation != null)
						this.UpdateLocation(json.address.country);
					}
					country = json.address.country;

					if(this.successEventLocationCallBack != null)
					{
						// The code must be one of the list's codes, those in brackets included.
						if(Array.IndexOf(IOS_LAUNCH_COUNTRY.Split(new[] { ',', '(', '/', ')' }, StringSplitOptions.RemoveEmptyEntries), CountryCode) >= 0)
						{
							IsCountryPass = true;
							this.successEventLocationCallBack(true);
						}
						else
							this.successEventLocationCallBack(false);
					}
				}
				else
				{
					IsCountryPass = false;
					if(this.successEventLocationCallBack != null)
						this.successEventLocationCallBack(false);
				}
				// Ends a request that timed out.
				www.Dispose();
				isCountryChecking = false;
			}
			else if (!NetworkChecker.inst.IsInternetReachable())
			{
				isCountryChecking = false;
				if(this.successEventLocationCallBack != null)
					this.successEventLocationCallBack(false);
			}
		}

		public string GetLocation ( )
		{
			// Returns at once; the lookup result comes only on a later frame.
			if (string.IsNullOrEmpty(country))
			{
				StartCoroutine(CheckingLocation ());
			}
			return country;
		}

		public void CheckGoogleLocation(System.Action<bool> callback)
		{
			// Set before the lookup starts, as an offline lookup ends within this call.
			isCountryChecking = true;
			this.successEventLocationCallBack = callback;
			StartCoroutine(CheckingLocation ());
		}
	}
}
