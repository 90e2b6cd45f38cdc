using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// Signal for notifying listeners that the player has become a descendent of one of the local players.
    /// 
    /// Use this one for received invites.
    /// </summary>
    public class FriendInviteAcceptedNotificationSignal : Signal<string> {}
}
