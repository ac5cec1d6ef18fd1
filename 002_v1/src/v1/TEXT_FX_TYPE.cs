/*
 * The single member, WHAT, is also this enum's default value.
 */
namespace v1
{
    public enum TEXT_FX_TYPE
    {
        WHAT
    }
}
