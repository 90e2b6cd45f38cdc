using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// Signal for notifying listeners that a friend's presence has updated, and they're offline.
    /// </summary>
    public class FriendWentOfflineSignal : Signal<FriendRecord> {}
}
