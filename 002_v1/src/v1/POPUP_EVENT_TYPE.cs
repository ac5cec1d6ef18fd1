/*
 * Four popup events, valued 0 (SPAWN) to 3 (DESPAWN_ALL).
 */
namespace v1
{
    public enum POPUP_EVENT_TYPE
    {
        SPAWN,
        DESPAWN,
        SPAWN_SPECIAL,
        DESPAWN_ALL
    }
}
