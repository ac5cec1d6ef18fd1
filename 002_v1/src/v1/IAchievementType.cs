/*
 * Describes an achievement: settable id, type, name and description strings, a read-only event
 * data list, two read-only status flags, and UpdateAchievement, which takes a list of
 * AchievementMessage.
 */
using System.Collections.Generic;

namespace v1
{
    public interface IAchievementType
    {
        string Id { get; set; }
        string AchievementType { get; set; }
        string AchievementName { get; set; }
        string Description { get; set; }
        List<AchievementEventData> AchievementEventList { get; }
        bool IsAchievementComplete { get; }
        bool IsFinishUpdateToGoogleService { get; }
        void UpdateAchievement(List<AchievementMessage> messageList);
    }
}
