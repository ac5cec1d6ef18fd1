using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The symbols a board file is written in. A board is rows of cells separated by spaces; a
	/// cell is one tile symbol followed by the symbols of what lies on it, for example ".a"
	/// (a normal tile holding an apple), ".C" (a cage over a random fruit), "O" (an objective
	/// tile), "_" (a hole). A normal tile with no piece symbol gets a random fruit; "-" keeps
	/// it empty at the start. Portals and teleports take the digit or letter that follows them
	/// as their pair or group ("I1", "U1", "Ta").
	/// </summary>
	public static class BoardSymbolUtil
	{
		/// <summary>
		/// The random piece of a normal tile: a fruit of the board's colours.
		/// </summary>
		public const string RANDOM_FRUIT = "?";
		public const string NO_CUBE = "-";
		public const string RANDOM_TIME_BOMB = "t";
		public const string RANDOM_H_BOMB = "h";
		public const string RANDOM_V_BOMB = "v";
		public const string RANDOM_SURROUND_BOMB = "x";

		public static Dictionary<string, BoardObjectType> SymbolData { get; private set; }

		public static void InitialBoardSymbolData()
		{
			if (SymbolData != null)
			{
				return;
			}
			SymbolData = new Dictionary<string, BoardObjectType>();
			Add(BoardObjectType.ObjectType.Tile, "NormalBoardTile", ".");
			Add(BoardObjectType.ObjectType.Tile, "ObjectiveBoardTile", "O");
			Add(BoardObjectType.ObjectType.Tile, "EmpthyBoardTile", "_");
			Add(BoardObjectType.ObjectType.Tile, "EmpthyBlockBoardTile", "#");

			Add(BoardObjectType.ObjectType.Cube, "Apple", "a");
			Add(BoardObjectType.ObjectType.Cube, "Peach", "p");
			Add(BoardObjectType.ObjectType.Cube, "Coconut", "c");
			Add(BoardObjectType.ObjectType.Cube, "Grape", "g");
			Add(BoardObjectType.ObjectType.Cube, "Strawberry", "s");
			Add(BoardObjectType.ObjectType.Cube, "Lemon", "l");
			Add(BoardObjectType.ObjectType.Cube, "Mango", "m");
			Add(BoardObjectType.ObjectType.Cube, "ColorBomb", "*");
			Add(BoardObjectType.ObjectType.Cube, RANDOM_FRUIT, RANDOM_FRUIT);
			Add(BoardObjectType.ObjectType.Cube, NO_CUBE, NO_CUBE);
			Add(BoardObjectType.ObjectType.Cube, "TimeBomb", RANDOM_TIME_BOMB);
			Add(BoardObjectType.ObjectType.Cube, "HBomb", RANDOM_H_BOMB);
			Add(BoardObjectType.ObjectType.Cube, "VBomb", RANDOM_V_BOMB);
			Add(BoardObjectType.ObjectType.Cube, "SurroundBomb", RANDOM_SURROUND_BOMB);

			Add(BoardObjectType.ObjectType.Obstacle, "Block", "B");
			Add(BoardObjectType.ObjectType.Obstacle, "Block2", "2");
			Add(BoardObjectType.ObjectType.Obstacle, "Block3", "3");
			Add(BoardObjectType.ObjectType.Obstacle, "Block4", "4");
			Add(BoardObjectType.ObjectType.Obstacle, "StoneBlock", "S");
			Add(BoardObjectType.ObjectType.Obstacle, "Chocolate", "K");
			Add(BoardObjectType.ObjectType.Obstacle, "ChocoMaker", "M");
			Add(BoardObjectType.ObjectType.Obstacle, "Cage", "C");
			Add(BoardObjectType.ObjectType.Obstacle, "Gel", "G");
			Add(BoardObjectType.ObjectType.Obstacle, "DoubleGel", "D");
			Add(BoardObjectType.ObjectType.Obstacle, "BeachBall", "Y");
			Add(BoardObjectType.ObjectType.Obstacle, "BossTile", "Z");

			Add(BoardObjectType.ObjectType.Portal, "PortalIn", "I");
			Add(BoardObjectType.ObjectType.Portal, "PortalOut", "U");
			Add(BoardObjectType.ObjectType.Teleport, "Teleport", "T");
			Add(BoardObjectType.ObjectType.MineFactory, "MineFactory", "F");
		}

		/// <summary>
		/// The object a symbol stands for; null for an unknown symbol.
		/// </summary>
		public static BoardObjectType GetObjectType(string symbol)
		{
			InitialBoardSymbolData();
			BoardObjectType type;
			return SymbolData.TryGetValue(symbol, out type) ? type : null;
		}

		private static void Add(BoardObjectType.ObjectType dataType, string name, string symbol)
		{
			BoardObjectType type = new BoardObjectType();
			type.DataType = dataType;
			type.Name = name;
			type.Symbol = symbol;
			SymbolData.Add(symbol, type);
		}
	}
}
