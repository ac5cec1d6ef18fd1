/*
 * Decides on which level unlocks the player may support a friend. It stores the next support level
 * in persistent storage, or loads it from a web value. On each qualifying unlock it advances that
 * level by NextLevelIncrement and saves it.
 */
using UnityEngine;
using System;
using Object = System.Object;

namespace  v2
{
		public class SupportFriendService : MonoBehaviour
		{						
				public int FirstLevelToUnlock;
				public int NextLevelIncrement;

				private const string supportFriendKey = "SupportFriendAtLevel";

				private int nextSupportLevel;
				
				public bool CanSupport
				{
						get;
						private set;
				}
				
				public static SupportFriendService Instance
				{
						get;
						private set;
				}
				
				public void OnLevelUnlocked(int lastUnlockLevel)
				{
						// With FirstLevelToUnlock 5, NextLevelIncrement 10 and a stored next level
						// of 5, unlocking 5 gives true and the next level becomes 15. Level 5
						// itself always qualifies, and levels of 10000 or more never do.
						CanSupport = (lastUnlockLevel == nextSupportLevel || lastUnlockLevel == FirstLevelToUnlock) && lastUnlockLevel < 10000;
						
						if (CanSupport)
						{
								setNextSupportLevel (lastUnlockLevel);
						}
				}
				
				/// <summary>
				/// The next level advances from its stored value, not from lastUnlockLevel.
				/// Unlocking FirstLevelToUnlock therefore adds another increment even when it was
				/// not the next level.
				/// </summary>
				private void setNextSupportLevel (int lastUnlockLevel)
				{
							nextSupportLevel  += NextLevelIncrement;
							saveConfig();
				}

				private void Start()
				{
						StatusText.AddStatusText("SupportFriendService.Start");
						
						Instance = this;
						LoadConfig();
				}

				private void saveConfig()
				{
						PersistentStorage.SetInt(supportFriendKey, nextSupportLevel);
				}

				/// <summary>
				/// A non-empty value is parsed with int.Parse and is not saved. An empty value
				/// resets to FirstLevelToUnlock and saves it.
				/// </summary>
				public void LoadConfigForWeb(string value) 
				{
					if (value != string.Empty)
					{
						nextSupportLevel = int.Parse(value);
					}
					else
					{
						nextSupportLevel = FirstLevelToUnlock;
						saveConfig();	
					}

				}

				private void LoadConfig()
				{
						if (PersistentStorage.Exists(supportFriendKey))
						{
								nextSupportLevel = PersistentStorage.GetInt(supportFriendKey);
						}
						else
						{
								nextSupportLevel = FirstLevelToUnlock;
								saveConfig();			
						}
				}
		}
}
