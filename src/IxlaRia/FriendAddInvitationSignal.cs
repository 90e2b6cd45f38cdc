using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// Signal for notifying listeners that the local player has invited another player to be a descendent.
    /// This means that the other player will receive an invite from the local player.
    /// 
    /// Use this one for added invites.
    /// </summary>
    public class FriendAddInvitationSignal : Signal<FriendRecord> {}
}
