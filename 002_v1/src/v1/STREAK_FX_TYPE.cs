/*
 * Seven streak effect kinds, valued 0 (VERTICAL) to 6 (TIMESURROUNDBOMB).
 */
namespace v1
{
    public enum STREAK_FX_TYPE
    {
        VERTICAL,
        HORISONTAL,
        SURROUND,
        COLOR,
        GRANDCROSS,
        LARGESURROUNDBOMB,
        TIMESURROUNDBOMB
    }
}
