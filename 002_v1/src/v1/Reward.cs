using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// One reward: Value of RewardType (gold, a booster gift, hearts, a charm), given for
	/// ActionType, at Level (-1 for none).
	/// </summary>
	[System.Serializable]
	public class Reward
	{
		[XmlAttribute]
		public RewardType RewardType;

		[XmlAttribute]
		public int Value;

		[XmlAttribute]
		public ActionType ActionType;

		[XmlAttribute]
		public int Level = -1;
	}
}
