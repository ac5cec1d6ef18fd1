using System.Collections.Generic;
using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// The booster settings, shipped as Resources/BoosterData.xml: each booster's price, unlock
	/// level and usage, which boosters a level offers by its objective and constraint, and the
	/// bonus boosters a continue gives by the number of continues already bought. BoosterDict
	/// names the gift that stands for each booster the player can hold.
	/// </summary>
	public class BoosterData
	{
		public const string RESOURCE_NAME = "BoosterData";

		public static readonly Dictionary<BoosterTypeDef, string> BoosterDict = new Dictionary<BoosterTypeDef, string>
		{
			{ BoosterTypeDef.ShuffleGameBoard, RewardType.shuffleGameBoard.ToString() },
			{ BoosterTypeDef.RemoveOneFruit, RewardType.removeOneFruit.ToString() },
			{ BoosterTypeDef.SwitchTwoFruits, RewardType.switchTwoFruits.ToString() },
			{ BoosterTypeDef.DestroyCastle, RewardType.destroyCastle.ToString() },
			{ BoosterTypeDef.FiveMoreMove, RewardType.fiveMoreMove.ToString() },
			{ BoosterTypeDef.StartWithVHBoom, RewardType.startWithVHBoom.ToString() },
			{ BoosterTypeDef.StartWithColorBoom, RewardType.startWithColorBoom.ToString() },
			{ BoosterTypeDef.MoreConstraintOne, RewardType.MoreConstraintOne.ToString() },
			{ BoosterTypeDef.RemoveOneFruitX3, "removeOneFruitX3" },
			{ BoosterTypeDef.SwitchTwoFruitsX3, "switchTwoFruitsX3" }
		};

		/// <summary>
		/// The bonus boosters of a continue from a number of continues on.
		/// </summary>
		public class BonusContinue
		{
			[XmlAttribute]
			public int retry;

			public List<BoosterManager.BonusBooster> boosters = new List<BoosterManager.BonusBooster>();
		}

		public List<Booster> Boosters = new List<Booster>();

		public List<BoosterConfig> Configs = new List<BoosterConfig>();

		public List<BonusContinue> BonusContinues = new List<BonusContinue>();
	}
}
