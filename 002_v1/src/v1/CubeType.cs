namespace v1
{
    /// <summary>
    /// Seven fruits repeat in the same order in every bomb group, so fruit index plus group offset
    /// gives a member; reordering or inserting breaks that arithmetic and any stored integer
    /// values.
    /// </summary>
    public enum CubeType
    {
        //Normal Cube
        Apple,
        Peach,
        Coconut,
        Grape,
        Strawberry,
        Lemon,
        Mango,
        //Time Bomb
        AppleTimeBomb,
        PeachTimeBomb,
        CoconutTimeBomb,
        GrapeTimeBomb,
        StrawberryTimeBomb,
        LemonTimeBomb,
        MangoTimeBomb,
        //H Bomb
        AppleHBomb,
        PeachHBomb,
        CoconutHBomb,
        GrapeHBomb,
        StrawberryHBomb,
        LemonHBomb,
        MangoHBomb,
        //V Bomb
        AppleVBomb,
        PeachVBomb,
        CoconutVBomb,
        GrapeVBomb,
        StrawberryVBomb,
        LemonVBomb,
        MangoVBomb,
        //Suround bomb
        AppleSurroundBomb,
        PeachSurroundBomb,
        CoconutSurroundBomb,
        GrapeSurroundBomb,
        StrawberrySurroundBomb,
        LemonSurroundBomb,
        MangoSurroundBomb,
        //Color bomb
        ColorBomb,
        //Dummy bomb
        DummyBomb,
        //Specials
        Block,
        /// <summary>
        /// Numbered variants follow their base member in ascending order.
        /// </summary>
        Block2,
        Block3,
        Block4,
        BlastBlock,
        Chocolate,
        Cage,
        DoubleGel,
        Gel,
        BeachBall,
        BreakableDropDown,
        BreakableDropDown2,
        BreakableDropDown3,
        BreakableDropDown4,
        ChocoMaker,
        CrusherClam,
        CrackedIceMaker,
        IceMaker,
        CrossBomb,
        GrandCross,
        LargeSurroundBomb,
        ScreenBomb,
        CrossColor,
        DoubleColor,
        BombDoll,
        StoneBlock,
        BossTile
    }

    /// <summary>
    /// Range names the board compares cube types against, each the value of the member it
    /// stands for. They are static extension members, not enum members: a second name on a
    /// value would make ToString of that value return either name, and the board matches and
    /// builds type names from ToString ("AppleHBomb" + ...).
    /// </summary>
    public static class CubeTypeRanges
    {
        extension(CubeType)
        {
            /// <summary>Last plain fruit.</summary>
            public static CubeType CUBETYPE_NORMAL_GEM_6 => CubeType.Mango;
            /// <summary>First and last time bomb.</summary>
            public static CubeType CUBETYPE_SIMPLE_BOMB1 => CubeType.AppleTimeBomb;
            public static CubeType CUBETYPE_SIMPLE_BOMB2 => CubeType.MangoTimeBomb;
            /// <summary>First bomb that combines with another (line bombs on).</summary>
            public static CubeType CUBETYPE_DOUBLE_BOMB1 => CubeType.AppleHBomb;
            /// <summary>The colour bomb, last type a path may hold.</summary>
            public static CubeType CUBETYPE_CHANGING_BOMB => CubeType.ColorBomb;
            /// <summary>Last type the shuffle moves.</summary>
            public static CubeType COCO_DRAGON => CubeType.ColorBomb;
            /// <summary>First bomb: H, V, surround and colour bombs follow.</summary>
            public static CubeType HBomb => CubeType.AppleHBomb;
            /// <summary>Line bombs (H and V): NormalCRoller..GrandC.</summary>
            public static CubeType NormalCRoller => CubeType.AppleHBomb;
            public static CubeType GrandC => CubeType.MangoVBomb;
            /// <summary>Surround bombs: NormalSRoller..TimeRoller.</summary>
            public static CubeType NormalSRoller => CubeType.AppleSurroundBomb;
            public static CubeType TimeRoller => CubeType.MangoSurroundBomb;
            /// <summary>First bomb that reduces to a plain fruit (time bombs on).</summary>
            public static CubeType NormalSurroundBomb => CubeType.AppleTimeBomb;
            /// <summary>Last type chocolate may spread over: fruits and bombs but the colour bomb.</summary>
            public static CubeType Stone2 => CubeType.MangoSurroundBomb;
        }
    }
}
