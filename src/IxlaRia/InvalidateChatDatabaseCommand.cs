/*
 * Clears the chat log database obtained from the wrapper singleton. A null database is simply
 * skipped.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class InvalidateChatDatabaseCommand : Command
    {
        public override void Execute()
        {
            ChatLogDatabase chatDatabase = IxlaRiaWrapper.Instance.GetChatDatabase();
            if (chatDatabase != null)
            {
                chatDatabase.Clear();
            }
        }
    }
}
