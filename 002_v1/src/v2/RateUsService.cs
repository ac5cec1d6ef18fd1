/*
 * Decides when the rate prompt may show. It keeps the next level that allows rating in persistent
 * storage, which starts at FirstLevelToUnlock. "Later" pushes that level back by
 * RateLaterIncrement, and "now" sets it beyond reach.
 */
using UnityEngine;

namespace v2
{
		public class RateUsService : MonoBehaviour
		{
				private const string rateUsKey = "RateUsLevel";

				private int nextRateLevel;

				public int FirstLevelToUnlock = 19;
				public int RateLaterIncrement = 10;

				public bool CanRate
				{
						get;
						private set;
				}

				public static RateUsService Instance
				{
						get;
						private set;
				}

				public void OnLevelUnlocked(int level)
				{
						// Exact match only: with the next level at 19, unlocking 19 gives true and
						// unlocking 20 gives false. Levels at or above the gate level never allow
						// rating.
						CanRate = level == nextRateLevel && level < v1.UserInfo.GATE_LEVEL_ID;
				}

				public void OnRateLater()
				{
						nextRateLevel += RateLaterIncrement;
						SaveConfig();
				}

				public void OnRateNow()
				{
						// int.MaxValue can never equal an unlocked level that is below the gate,
						// so the prompt never returns.
						nextRateLevel = int.MaxValue;
						SaveConfig();
				}

				private void Start()
				{
						StatusText.AddStatusText("RateUsService.Start");

						Instance = this;
						LoadConfig();
				}

				private void SaveConfig()
				{
						PersistentStorage.SetInt(rateUsKey, nextRateLevel);
				}

				private void LoadConfig()
				{
						if (PersistentStorage.Exists(rateUsKey))
						{
								nextRateLevel = PersistentStorage.GetInt(rateUsKey);
						}
						else
						{
								nextRateLevel = FirstLevelToUnlock;
								SaveConfig();												
						}
				}
		}
}
