/*
 * Three positions, valued 0 (BottomLeft) to 2 (TopLeft).
 */
namespace v1
{
    public enum TutorialAnimPositionType
    {
        BottomLeft,
        Center,
        TopLeft,
    }
}
