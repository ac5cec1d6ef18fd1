/*
 * COUNT is 7, equal to the number of members declared before it.
 */
namespace v1
{
    public enum TRANS_TYPE
    {
        NONE,
        POSITION,
        ROTATION,
        SCALE,
        COLOR,
        NUMBER,
        PARENT,
        COUNT
    }
}
