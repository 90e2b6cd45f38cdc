/*
 * Friends service contract in which invitation and removal calls take a user id and a
 * GenericCallback. List fetches page by startIndex and count into a UserListCallback, and
 * CheckFriendship answers through its own callback type.
 */
using UnityEngine;

namespace IxlaRia
{
    public interface NimbleFriends
    {
        void SendInvitation(string userId, NimbleBridge_FriendsService.GenericCallback callback);
        void DeleteFriend(string userId, NimbleBridge_FriendsService.GenericCallback callback);
        void AcceptInvitation(string userId, NimbleBridge_FriendsService.GenericCallback callback);
        void DeclineInvitation(string userId, NimbleBridge_FriendsService.GenericCallback callback);
        void FetchFriendListWithDisplayNames(int startIndex, int count, NimbleBridge_FriendsService.UserListCallback callback);
        void FetchInboundInvitations(int startIndex, int count, NimbleBridge_FriendsService.UserListCallback callback);
        void CheckFriendship(string userId, NimbleBridge_FriendsService.CheckFriendshipCallback callback);
    }
}
