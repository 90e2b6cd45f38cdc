namespace IxlaRia
{
    /// <summary>
    /// Shares the chat signals, so the chat service, the chat log database and the client
    /// dispatcher speak through one instance of each.
    /// </summary>
    public class ChatBinder : BinderHelper
    {
        public override void BindInjections()
        {
            BindTypeToSingleton<OnChatMessageReceivedSignal>();
            BindTypeToSingleton<OnSentDirectChatMessageSignal>();
            BindTypeToSingleton<OnChatUnreadMessageCountChangedSignal>();
        }

        public override void BindMediators()
        {
        }

        public override void BindCommands()
        {
        }
    }
}
