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
}
