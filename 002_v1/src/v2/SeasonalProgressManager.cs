using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using v1;

namespace v2
{
	/// <summary>
	/// The player's progress in the current seasonal event, apart from the main map's: best
	/// scores, stars, play counts and unlocked levels (level 1 from the start), kept per event in
	/// PersistentStorage ("SeasonalProgress_" + event name) when saved.
	/// </summary>
	public class SeasonalProgressManager
	{
		private const string KEY = "SeasonalProgress_";

		private static SeasonalProgressManager instance;

		public static SeasonalProgressManager GetInstance()
		{
			if (instance == null)
			{
				instance = new SeasonalProgressManager();
			}
			instance.Select(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.EventName ?? string.Empty);
			return instance;
		}

		public class LevelProgress
		{
			public int highScore;
			public int star;
			public int playCount;
			public bool unlocked;
		}

		public class Progress
		{
			public bool introPlayed;
			public Dictionary<string, LevelProgress> levels = new Dictionary<string, LevelProgress>();
		}

		private string eventName;
		private Progress progress;

		private void Select(string name)
		{
			if (progress != null && name == eventName)
			{
				return;
			}
			eventName = name;
			string saved = PersistentStorage.GetString(KEY + name);
			progress = string.IsNullOrEmpty(saved) ? null : JsonReader.Deserialize<Progress>(saved);
			if (progress == null)
			{
				progress = new Progress();
			}
		}

		private LevelProgress Get(int levelId, bool create)
		{
			LevelProgress level;
			if (!progress.levels.TryGetValue(levelId.ToString(), out level) && create)
			{
				level = new LevelProgress();
				progress.levels[levelId.ToString()] = level;
			}
			return level;
		}

		public int GetLevelHighScore(int levelId)
		{
			LevelProgress level = Get(levelId, false);
			return level == null ? 0 : level.highScore;
		}

		/// <summary>
		/// Keeps the score when it beats the best, with the stars it earns on the level played;
		/// true then.
		/// </summary>
		public bool SetLevelHiscore(int levelId, int score)
		{
			LevelProgress level = Get(levelId, true);
			if (score <= level.highScore)
			{
				return false;
			}
			level.highScore = score;
			if (Main.inst != null && Main.inst.currentLevelData != null)
			{
				level.star = Math.Max(level.star, UserInfo.CountStars(Main.inst.currentLevelData, score));
			}
			return true;
		}

		public int GetLevelStar(int levelId)
		{
			LevelProgress level = Get(levelId, false);
			return level == null ? 0 : level.star;
		}

		public int GetLevelStar(LevelData levelData)
		{
			return Math.Max(GetLevelStar(levelData.id), UserInfo.CountStars(levelData, GetLevelHighScore(levelData.id)));
		}

		public bool GetLevelUnlocked(int levelId)
		{
			if (levelId == 1)
			{
				return true;
			}
			LevelProgress level = Get(levelId, false);
			return level != null && level.unlocked;
		}

		public void SetLevelUnlocked(int levelId, bool unlocked)
		{
			Get(levelId, true).unlocked = unlocked;
		}

		/// <summary>
		/// The highest level unlocked (1 at first).
		/// </summary>
		public int GetLastUnlockedLevel()
		{
			int last = 1;
			foreach (KeyValuePair<string, LevelProgress> pair in progress.levels)
			{
				int id;
				if (pair.Value.unlocked && int.TryParse(pair.Key, out id))
				{
					last = Math.Max(last, id);
				}
			}
			return last;
		}

		public void InscreaseLevelPlayCount(int levelId)
		{
			Get(levelId, true).playCount++;
			Save();
		}

		public bool IsIntroPlayed()
		{
			return progress.introPlayed;
		}

		/// <summary>
		/// The friends' scores in the event; the server keeps none for events.
		/// </summary>
		public List<ServerFriendScore> GetSeasonalFriendScore()
		{
			return new List<ServerFriendScore>();
		}

		public void Save()
		{
			PersistentStorage.SetString(KEY + eventName, JsonWriter.Serialize(progress));
		}
	}
}
