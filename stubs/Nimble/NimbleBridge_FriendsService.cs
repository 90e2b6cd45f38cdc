// Stands in for the platform SDK's (Nimble) friends service, whose bridge in the game
// (001_BravoNor/src/NimbleBridge_FriendsService.cs) calls into the SDK's native library, which is not
// here. There is no friends server and no other player: a signed-in persona has no friends,
// invitations or blocked users, and whatever concerns another user answers "not available".
using System;

public class NimbleBridge_FriendsService
{
	public delegate void UserListCallback(int startIndex, int count, int totalCount,
		NimbleBridge_FriendsUser[] users, NimbleBridge_Error error);

	public delegate void CheckFriendshipCallback(bool isFriend, NimbleBridge_Error error);

	public delegate void GenericCallback(NimbleBridge_Error error);

	public static NimbleBridge_FriendsService GetComponent()
	{
		return new NimbleBridge_FriendsService();
	}

	private static void NoUsers(int startIndex, UserListCallback callback)
	{
		NimbleBridge_Error error = NimbleBridge_Later.SignedInOrNotAvailable();
		NimbleBridge_Later.Run(() => callback(startIndex, 0, 0, new NimbleBridge_FriendsUser[0], error));
	}

	private static void NotAvailable(GenericCallback callback)
	{
		NimbleBridge_Later.Run(() => callback(NimbleBridge_Error.NotAvailable("friends")));
	}

	public void FetchFriendList(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
	{
		NoUsers(startIndex, callback);
	}

	public void FetchInboundInvitations(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
	{
		NoUsers(startIndex, callback);
	}

	public void FetchOutboundInvitations(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
	{
		NoUsers(startIndex, callback);
	}

	public void FetchBlockedUserList(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
	{
		NoUsers(startIndex, callback);
	}

	public void CheckFriendship(string userId, CheckFriendshipCallback callback)
	{
		NimbleBridge_Error error = NimbleBridge_Later.SignedInOrNotAvailable();
		NimbleBridge_Later.Run(() => callback(false, error));
	}

	public void SendInvitation(string userId, GenericCallback callback)
	{
		NotAvailable(callback);
	}

	public void CancelOutboundInvitation(string userId, GenericCallback callback)
	{
		NotAvailable(callback);
	}

	public void DeleteFriend(string userId, GenericCallback callback)
	{
		NotAvailable(callback);
	}

	public void AcceptInvitation(string userId, GenericCallback callback)
	{
		NotAvailable(callback);
	}

	public void DeclineInvitation(string userId, GenericCallback callback)
	{
		NotAvailable(callback);
	}

	public void BlockUser(string userId, GenericCallback callback)
	{
		NotAvailable(callback);
	}

	public void UnblockUser(string userId, GenericCallback callback)
	{
		NotAvailable(callback);
	}
}
