/*
 * ON is 0, so an unset SWITCH_STATE field reads as ON.
 */
namespace v1
{
    public enum SWITCH_STATE
    {
        ON,
        OFF
    }
}
