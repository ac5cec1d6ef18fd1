using System.Collections.Generic;
using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// One level as the level files describe it: its board and background, what has to be done
	/// (objective with its targets) and within what (constraint with its number of moves or
	/// seconds in objConfig). Public fields, so it reads and writes as XML.
	/// </summary>
	[System.Serializable]
	public class LevelData
	{
		/// <summary>
		/// What the level asks for. ReachJelly (the in-game interface) and ClearObstacle (the fail
		/// confirmation's "sand" objective, counted with the jelly counts) are other names of
		/// DestroyGel: all name one value.
		/// </summary>
		public enum OBJECTIVE
		{
			ReachScore,
			DestroyGel,
			ReachJelly = DestroyGel,
			DestroyCube,
			DropToBottom,
			ChainLink,
			DefeatBoss,
			ClearObstacle = DestroyGel,
		}

		/// <summary>
		/// What limits the level. The callers spell the move limit in several ways; all of them
		/// name one value.
		/// </summary>
		public enum CONSTRAINT
		{
			MoveLimit,
			MoveAttack = MoveLimit,
			Move = MoveLimit,
			MOVE = MoveLimit,
			StepLimit = MoveLimit,
			TimeAttack
		}

		/// <summary>
		/// The board's spelling of the move limit, the same value as CONSTRAINT.MoveLimit.
		/// </summary>
		public static class LEVEL_CONSTRAINT
		{
			public const CONSTRAINT MOVES = CONSTRAINT.MoveLimit;
		}

		/// <summary>
		/// What a target counts: a fruit, or one of the combined specials the board makes.
		/// </summary>
		public enum TARGET_TYPE
		{
			Apple,
			Peach,
			Coconut,
			Grape,
			Strawberry,
			Lemon,
			Mango,
			CrossBomb,
			GrandCross,
			LargeSurroundBomb,
			ScreenBomb,
			CrossColor,
			DoubleColor
		}

		[XmlAttribute]
		public int id;

		[XmlAttribute]
		public string name;

		[XmlAttribute]
		public string boardName;

		[XmlAttribute]
		public string backgroundName;

		[XmlAttribute]
		public OBJECTIVE objective;

		[XmlAttribute]
		public CONSTRAINT constraint;

		/// <summary>
		/// The moves (MoveLimit) or seconds (TimeAttack) the level gives.
		/// </summary>
		[XmlAttribute]
		public int objConfig;

		/// <summary>
		/// The scores of the first, second and third star.
		/// </summary>
		public List<int> scoreTarget = new List<int>();

		/// <summary>
		/// Up to three targets: what to count, how many of it, and for ChainLink the chain length
		/// of each target.
		/// </summary>
		public List<TARGET_TYPE> targetType = new List<TARGET_TYPE>();

		public List<int> targetNumber = new List<int>();

		public List<int> chainLinkNumber = new List<int>();
	}
}
