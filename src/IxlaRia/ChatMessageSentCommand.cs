using strange.extensions.command.impl;

namespace IxlaRia
{
    /// <summary>
    /// Logs a sent chat message in the chat database under its recipient.
    /// </summary>
    public class ChatMessageSentCommand : Command
    {
        [Inject]
        public ChatEventRecord ChatEventRecord { private get; set; }

        [Inject]
        public ChatLogDatabase ChatLogDatabase { private get; set; }

        public override void Execute()
        {
            ChatLogDatabase.AddChatEvent(ChatEventRecord);
        }
    }
}
