/*
 * Tutorial sprite kinds with explicit values 0 to 22, one value per member and no gaps.
 */
namespace v1
{
    public enum TutorialAnimSpriteType
    {
        /// <summary>
        /// Every value is set explicitly, so reordering these lines keeps each value. A new member
        /// needs the next free number, 23.
        /// </summary>
        Bubble_Left = 0,
        Level1 = 1,
        Overlay = 2,
        Char_Apple_Left = 3,
        Level1_2 = 4,
        Level2 = 5,
        Level2_2 = 6,
        Level3 = 7,
        Level6_2 = 8,
        Char_Bucket = 9,
        Bubble_Right = 10,
        Char_Apple_Right = 11,
        Char_Mask = 12,
        Char_Arrow = 13,
        Char_Arrow_Up = 14,
        Level6_3 = 15,
        Level11 = 16,
        Bubble_Combination = 17,
        Bubble_Sand = 18,
        Bubble_Bucket = 19,
        Char_Mask2 = 20,
        Char_Mask3 = 21,
        Mascot = 22
    }
}
