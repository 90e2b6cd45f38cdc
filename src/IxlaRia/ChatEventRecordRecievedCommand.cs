using strange.extensions.command.impl;

namespace IxlaRia
{
    /// <summary>
    /// Logs a received chat message in the chat database under its sender.
    /// </summary>
    public class ChatEventRecordRecievedCommand : Command
    {
        [Inject]
        public ChatEventRecord ChatEventRecord { private get; set; }

        [Inject]
        public bool IsOldMessage { private get; set; }

        [Inject]
        public ChatLogDatabase ChatLogDatabase { private get; set; }

        public override void Execute()
        {
            ChatEventRecord.HasBeenRead = ChatEventRecord.HasBeenRead || IsOldMessage;
            ChatLogDatabase.AddChatEvent(ChatEventRecord);
        }
    }
}
