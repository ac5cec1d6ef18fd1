/*
 * Plain data for boosters: one booster's usage type, kind, server name, cost and unlock level, the
 * usage-type values, and start-game and in-game booster lists per objective and constraint.
 */
using UnityEngine;

namespace v1
{
    public class Booster
    {
        public int UsageType = BoosterUsageTypeDef.StartGame;
        public BoosterTypeDef BoosterType = BoosterTypeDef.FreezeTime;

        public string ServerBoosterName = string.Empty;

        public int Cost = 9;
        public int AvailableAfterLevel = 10;
    }

    /// <summary>
    /// The values are distinct powers of two, so they can be combined as bit flags.
    /// </summary>
    public struct BoosterUsageTypeDef
    {
        public static int StartGame = 1;
        public static int InGame = 2;
        public static int Charm = 4;
    }

    public class BoosterConfig
    {
        public LevelData.OBJECTIVE Objective;
        public LevelData.CONSTRAINT Constraint;
        public BoosterTypeDef[] StartGameBooster;
        public BoosterTypeDef[] InGameBooster;
    }
}
