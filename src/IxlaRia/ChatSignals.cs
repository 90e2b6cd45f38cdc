using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// A direct message arrived; the flag marks a message old enough to count as already read.
    /// </summary>
    public class OnChatMessageReceivedSignal : Signal<ChatEventRecord, bool> { }

    public class OnSentDirectChatMessageSignal : Signal<ChatEventRecord> { }

    public class OnChatUnreadMessageCountChangedSignal : Signal<ChatLog> { }
}
