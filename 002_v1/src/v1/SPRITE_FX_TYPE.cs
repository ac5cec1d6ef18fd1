/*
 * Four sprite effect kinds, valued 0 (BOOM) to 3 (BOOMTIMEBOMB).
 */
namespace v1
{
    public enum SPRITE_FX_TYPE
    {
        BOOM,
        BOOMWHITE,
        BOOMPARTICLE,
        BOOMTIMEBOMB
    }
}
