/*
 * Reward kinds with implicit values from 0 (GOLD) to 12 (unlimitedHeart), 13 members in all.
 */
namespace v1
{
    /// <summary>
    /// Reward type enum
    /// </summary>
    public enum RewardType
    {
        GOLD,
        removeOneFruit,
        switchTwoFruits,
        shuffleGameBoard,
        destroyCastle,
        MoreConstraintOne,
        startWithColorBoom,
        startWithVHBoom,
        fiveMoreMove,
        Heart,
        freezeTime,
        lifeFlurry,
        unlimitedHeart
    }
}
