/*
 * Enums for cube sound effects and a three-state click state: up, down or disabled.
 */
namespace v1
{
    public enum CUBE_SFX
    {
        DISAPPOINTED,
        EXCITED,
        HAPPY1,
        HAPPY2,
        HAPPY3,
        HAPPY4,
        HAPPY5,
        IDLE,
        SAD,
        SCARED
    }

    public enum CLICK_STATE
    {
        UP,
        DOWN,
        DISABLED
    }
}
