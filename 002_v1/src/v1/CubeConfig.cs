using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// How the board treats one cube type: its score, which layer it sits on ("Top", "Mid",
	/// "Bottom"), whether it falls, and how blasts and neighbouring clears affect it.
	/// One entry per CubeType in StreamingAssets/CubeConfig.xml.
	/// </summary>
	public class CubeConfig
	{
		[XmlAttribute]
		public string Type;

		[XmlAttribute]
		public int CombineScore;

		[XmlAttribute]
		public string TileLayer = "Mid";

		[XmlAttribute]
		public bool IsMovable;

		/// <summary>A bomb blast destroys it.</summary>
		[XmlAttribute]
		public bool IsDesBlast;

		/// <summary>A line blast stops at it.</summary>
		[XmlAttribute]
		public bool IsBlockBlast;

		/// <summary>Clearing it hits its four neighbours.</summary>
		[XmlAttribute]
		public bool IsEmitBlastRd;

		/// <summary>A blast next to it destroys it.</summary>
		[XmlAttribute]
		public bool IsDesBlastRd;

		/// <summary>A cleared path next to it destroys it.</summary>
		[XmlAttribute]
		public bool IsDesCombineRd;
	}
}
