/*
 * An enum with a single gift type, MoreConstraintOne, whose value is 0.
 */
namespace v1
{
    public enum GiftTypeDef
    {
        MoreConstraintOne
    }
}
