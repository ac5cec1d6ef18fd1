using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// Gathers the achievement events of a level as it is played. SaveAchievementStatus hands
	/// them to the registered achievements and adds them to the saved totals per event kind and
	/// data ("Achievement.SliceCubes.Apple"); ClearMessage drops them (a level lost counts
	/// nothing).
	/// </summary>
	public static class AchievementManager
	{
		private const string KEY_PREFIX = "Achievement.";

		private static readonly List<AchievementMessage> messages = new List<AchievementMessage>();

		public static readonly List<IAchievementType> Achievements = new List<IAchievementType>();

		public static void SendEventMessage(AchievementEventDefinition.EventDataType eventType, string data)
		{
			messages.Add(new AchievementMessage(eventType, data));
		}

		public static void ClearMessage()
		{
			messages.Clear();
		}

		public static void SaveAchievementStatus()
		{
			if (messages.Count == 0)
			{
				return;
			}
			foreach (IAchievementType achievement in Achievements)
			{
				if (!achievement.IsAchievementComplete)
				{
					achievement.UpdateAchievement(messages);
				}
			}
			Dictionary<string, int> counts = new Dictionary<string, int>();
			foreach (AchievementMessage message in messages)
			{
				string key = KEY_PREFIX + message.EventType + "." + message.Data;
				int count;
				counts.TryGetValue(key, out count);
				counts[key] = count + 1;
			}
			foreach (KeyValuePair<string, int> pair in counts)
			{
				PersistentStorage.SetInt(pair.Key, PersistentStorage.GetInt(pair.Key) + pair.Value);
			}
			messages.Clear();
		}
	}
}
