/*
 * Two ice effect kinds: ICE_CAGE is 0 and ICE_MAKER is 1.
 */
namespace v1
{
    public enum ICE_FX_TYPE
    {
        ICE_CAGE,
        ICE_MAKER
    }
}
