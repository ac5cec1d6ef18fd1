/*
 * Two particle effect kinds: STAR_BURST is 0 and STAR_BRUST_MINI is 1.
 */
namespace v1
{
    public enum PARTICLE_FX_TYPE
    {
        STAR_BURST,
        STAR_BRUST_MINI
    }
}
