/*
 * Turns a reward-type name into the concrete rewards it grants. A RewardPackData holds a
 * RewardType string and an Amount, and GetRewardData expands the name through a fixed table into a
 * list of Reward entries, each a gold, removeOneFruit or switchTwoFruits reward with a fixed
 * Value. The string constants are the only names the table recognizes, and the mock level data in
 * SwrveConfigManager assigns Pack28 to Pack32 as level reward types. Derived classes can override
 * GetRewardData and still reach the table through the protected GetPackData.
 */
using UnityEngine;
using System.Collections.Generic;

namespace v1
{
    public class RewardPackData
    {
        /// <summary>
        /// With RewardType "None" and Amount 1, a fresh instance expands to an empty reward list.
        /// </summary>
        public RewardPackData()
        {
            RewardType = REWARD_BOOSTER_NONE;
            Amount = 1;
        }

        public string RewardType { set; get; }
        /// <summary>
        /// GetPackData reads only RewardType, so the Values in the returned rewards come from the
        /// table and not from Amount.
        /// </summary>
        public int Amount { set; get; }

        /// <summary>
        /// Each constant's value is "Pack" followed by its number, so REWARD_BOOSTER_PACK_7 is
        /// "Pack7". The switch matches these exact, case-sensitive strings, so "pack7" matches
        /// nothing.
        /// </summary>
        public const string REWARD_BOOSTER_PACK_1 = "Pack1";
        public const string REWARD_BOOSTER_PACK_2 = "Pack2";
        public const string REWARD_BOOSTER_PACK_3 = "Pack3";
        public const string REWARD_BOOSTER_PACK_4 = "Pack4";
        public const string REWARD_BOOSTER_PACK_5 = "Pack5";
        public const string REWARD_BOOSTER_PACK_6 = "Pack6";
        public const string REWARD_BOOSTER_PACK_7 = "Pack7";
        public const string REWARD_BOOSTER_PACK_8 = "Pack8";
        public const string REWARD_BOOSTER_PACK_9 = "Pack9";
        public const string REWARD_BOOSTER_PACK_10 = "Pack10";
        public const string REWARD_BOOSTER_PACK_11 = "Pack11";
        public const string REWARD_BOOSTER_PACK_12 = "Pack12";

        public const string REWARD_BOOSTER_PACK_13 = "Pack13";
        public const string REWARD_BOOSTER_PACK_14 = "Pack14";
        public const string REWARD_BOOSTER_PACK_15 = "Pack15";
        public const string REWARD_BOOSTER_PACK_16 = "Pack16";
        public const string REWARD_BOOSTER_PACK_17 = "Pack17";
        public const string REWARD_BOOSTER_PACK_18 = "Pack18";
        public const string REWARD_BOOSTER_PACK_19 = "Pack19";
        public const string REWARD_BOOSTER_PACK_20 = "Pack20";
        public const string REWARD_BOOSTER_PACK_21 = "Pack21";
        public const string REWARD_BOOSTER_PACK_22 = "Pack22";
        public const string REWARD_BOOSTER_PACK_23 = "Pack23";
        public const string REWARD_BOOSTER_PACK_24 = "Pack24";

        public const string REWARD_BOOSTER_PACK_25 = "Pack25";
        public const string REWARD_BOOSTER_PACK_26 = "Pack26";
        public const string REWARD_BOOSTER_PACK_27 = "Pack27";
        public const string REWARD_BOOSTER_PACK_28 = "Pack28";
        public const string REWARD_BOOSTER_PACK_29 = "Pack29";
        public const string REWARD_BOOSTER_PACK_30 = "Pack30";
        public const string REWARD_BOOSTER_PACK_31 = "Pack31";
        public const string REWARD_BOOSTER_PACK_32 = "Pack32";

        /// <summary>
        /// No case handles "None", so it yields an empty list, and so do null and any unknown
        /// string.
        /// </summary>
        public const string REWARD_BOOSTER_NONE = "None";

        /// <summary>
        /// The public entry point. By default it returns the fixed table lookup for the current
        /// RewardType.
        /// </summary>
        public virtual List<Reward> GetRewardData()
        {
            return GetPackData();
        }

        /// <summary>
        /// Builds a new list on every call, so callers may modify the result without affecting
        /// later lookups. List order is the order of the Add calls in each case.
        /// </summary>
        protected List<Reward> GetPackData()
        {
            List<Reward> rewardList = new List<Reward>();
            switch (RewardType)
            {
                case REWARD_BOOSTER_PACK_1:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 5 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_2:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_3:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit , Value = 1});
                        break;
                    }
                // Pack4 grants three separate entries, gold 5, switchTwoFruits 1 and
                // removeOneFruit 1, rather than one combined reward.
                case REWARD_BOOSTER_PACK_4:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 5 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit , Value = 1});
                        break;
                    }
                // Pack5 has the same three reward kinds as Pack4 with larger values: gold 7,
                // switchTwoFruits 2 and removeOneFruit 2.
                case REWARD_BOOSTER_PACK_5:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 7 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit , Value = 2});
                        break;
                    }
                case REWARD_BOOSTER_PACK_6:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        break;
                    }
                // Pack7 lists removeOneFruit before switchTwoFruits, while Pack24 grants the same
                // two rewards in the reverse order.
                case REWARD_BOOSTER_PACK_7:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                // Pack8 and Pack30 have identical contents, so changing one does not change the
                // other.
                case REWARD_BOOSTER_PACK_8:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_9:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 3 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 3 });
                        break;
                    }
                // Pack10 grants the same totals as Pack5 except removeOneFruit is 1 instead of 2.
                case REWARD_BOOSTER_PACK_10:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 7 });
                        break;
                    }
                // Pack11 and Pack12 are single-entry packs of 5, the largest booster values in the
                // table.
                case REWARD_BOOSTER_PACK_11:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 5 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_12:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 5 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_13:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 6 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_14:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 7 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_15:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 3 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 3 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_16:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 9 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_17:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 6 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_18:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 6 });
                        break;
                    }
                // Pack6, Pack19 and Pack28 each grant exactly one removeOneFruit.
                case REWARD_BOOSTER_PACK_19:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_20:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 2 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_21:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 5 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_22:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 7 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_23:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_24:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_25:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 2 });
                        break;
                    }
                // Pack26 and Pack31 both grant gold 3 and removeOneFruit 3 in the same order.
                case REWARD_BOOSTER_PACK_26:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 3 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 3 });
                        break;
                    }
                // Pack27 and Pack32 are identical: gold 7, removeOneFruit 1 and switchTwoFruits 1.
                case REWARD_BOOSTER_PACK_27:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 7 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_28:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        break;
                    }
                // Pack29 repeats Pack7's contents in the same order.
                case REWARD_BOOSTER_PACK_29:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_30:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 2 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_31:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 3 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 3 });
                        break;
                    }
                case REWARD_BOOSTER_PACK_32:
                    {
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.GOLD, Value = 7 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.removeOneFruit, Value = 1 });
                        rewardList.Add(new Reward(){ RewardType = v1.RewardType.switchTwoFruits, Value = 1 });
                        break;
                    }
            }
            // Empty when RewardType matched no case. Otherwise it holds one Reward per Add in the
            // matching case.
            return rewardList;
        }
    }
}
