/*
 * Builds FriendRecord objects from a bridge user or from an id and name.
 */
namespace IxlaRia
{
    public interface IFriendRecordFactory
    {
        FriendRecord GetNewFriendRecord(NimbleBridge_FriendsUser user);
        FriendRecord GetNewFriendRecord(string personaId, string displayName);
    }
}
