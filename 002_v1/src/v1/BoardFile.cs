using System.Collections.Generic;
using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// A board as StreamingAssets/Boards/&lt;name&gt;.xml writes it: nine rows of nine cells in the
	/// symbols of BoardSymbolUtil, top row first; how many fruit colours fall; how many moves a
	/// time bomb starts with; cubes waiting to drop into given columns.
	/// </summary>
	[XmlRoot("Board")]
	public class BoardFile
	{
		/// <summary>
		/// Cubes (CubeType names, comma separated) that drop into a column before random fruit.
		/// </summary>
		public class Drop
		{
			[XmlAttribute]
			public int column;

			[XmlText]
			public string cubes;
		}

		[XmlAttribute]
		public string name;

		/// <summary>
		/// The first this many fruits (Apple, Peach, ...) fall into the board.
		/// </summary>
		[XmlAttribute]
		public int colors = 5;

		[XmlAttribute]
		public int timeBomb = 10;

		/// <summary>
		/// Moves between two turns of a chocolate maker.
		/// </summary>
		[XmlAttribute]
		public int chocolateMaker = 2;

		/// <summary>
		/// Moves between two mines of a mine factory.
		/// </summary>
		[XmlAttribute]
		public int mineFactory = 3;

		[XmlElement("Row")]
		public List<string> Rows = new List<string>();

		[XmlElement("Drop")]
		public List<Drop> Drops = new List<Drop>();
	}
}
