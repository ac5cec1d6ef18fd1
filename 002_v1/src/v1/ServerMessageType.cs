/*
 * Server message kinds, valued 0 (AskMoreMove) to 9 (FriendInvite); the trailing comma after the
 * last member is allowed.
 */
namespace v1
{
    public enum ServerMessageType
    {
        AskMoreMove,
        SendMoreMove,
        SendPassport,
        SendTicket,
        AskPassport,
        AskTicket,
        UseGold,
        AddTicket,
        BuyBooster,
        FriendInvite,
    }
}
