using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// Signal for notifying listeners that the number of messages completes has been refetched
    /// </summary>
    public class OnUnreadMessageCountChangedNotificationSignal : Signal {}
}
