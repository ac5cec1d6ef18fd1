/*
 * Describes one bomb's effect sequence: its cube type, step and name, the origin tile and affected
 * tiles, tiles grouped into one list per radius, delay and done flags, and a modifier operator and
 * step alongside UpdateModifierStep.
 */
using System;
using System.Collections.Generic;

namespace v1
{
    public interface IBombSequence
    {
        CubeType Type { get; set; }
        int BombStep { get; set; }
        string Name { get; set; }
        bool IsPlayOriginTileEffectDone { get; set; }
        bool IsPlayEffectTileDone { get; set; }
        List<GenericBoardTileData> EffectTile { get; set; }
        GenericBoardTileData OriginateTile { get; set; }
        List<GenericBoardTileData> TileList { get; set; }
        List<List<GenericBoardTileData>> TileRaduisList { get; set; }
        bool IsDelayForOriginalTile { get; set; }
        bool IsDelayForEffectTile { get; set; }

        SequenceModifier.Operator ModifierOperator { get; set; }
        int ModifierStep { get; set; }

        void UpdateModifierStep();
    }
}
