using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// A bomb blast played in steps: BombStep tiles of TileList go off per step, each with the
	/// neighbours in the same index of TileRaduisList.
	/// </summary>
	public class BombSequenceData : IBombSequence
	{
		public BombSequenceData()
		{
			Name = "Sequence";
			TileList = new List<GenericBoardTileData>();
			TileRaduisList = new List<List<GenericBoardTileData>>();
			EffectTile = new List<GenericBoardTileData>();
			ModifierOperator = SequenceModifier.Operator.Plus;
			ModifierStep = 0;
		}

		public CubeType Type { get; set; }
		public int BombStep { get; set; }
		public string Name { get; set; }
		public bool IsPlayOriginTileEffectDone { get; set; }
		public bool IsPlayEffectTileDone { get; set; }
		public List<GenericBoardTileData> EffectTile { get; set; }
		public GenericBoardTileData OriginateTile { get; set; }
		public List<GenericBoardTileData> TileList { get; set; }
		public List<List<GenericBoardTileData>> TileRaduisList { get; set; }
		public bool IsDelayForOriginalTile { get; set; }
		public bool IsDelayForEffectTile { get; set; }
		public SequenceModifier.Operator ModifierOperator { get; set; }
		public int ModifierStep { get; set; }

		/// <summary>
		/// Applies the modifier to BombStep: adds ModifierStep, or multiplies by it.
		/// </summary>
		public void UpdateModifierStep()
		{
			if (ModifierOperator == SequenceModifier.Operator.Plus)
			{
				BombStep += ModifierStep;
			}
			else
			{
				BombStep *= ModifierStep;
			}
		}
	}
}
