/*
 * Four tutorial animation kinds, valued 0 (Popup) to 3 (Mascot).
 */
namespace v1
{
    public enum TutorialAnimType
    {
        Popup,
        Sprite,
        Hint,
        Mascot
    }
}
