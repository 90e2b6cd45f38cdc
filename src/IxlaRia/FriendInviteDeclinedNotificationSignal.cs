using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// Signal for notifying listeners that the player has declined an incoming invite for homestead.
    /// 
    /// Use this one for added invites only. The received ones will accept or decline from within the mediator.
    /// </summary>
    public class FriendInviteDeclinedNotificationSignal : Signal<string> {}
}
