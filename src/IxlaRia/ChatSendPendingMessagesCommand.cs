/*
 * Flushes a friend's queued chat messages: each pending entry for the friend's PersonaId is
 * removed by its Index and resent through PlayerChatController.SendMessage, which picks the
 * delivery route.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;

namespace IxlaRia
{
    public class ChatSendPendingMessagesSignal : Signal<FriendRecord> { }

    public class ChatSendPendingMessagesCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public PlayerChatController PlayerChatController { get; set; }

        public override void Execute()
        {
            List<PendingMessageData> pendingMessages = FriendRecord.ChatChannelPendingMessages.GetPendingMessagesForPersonaId(FriendRecord.PersonaId);

            for(int i = 0; i < pendingMessages.Count; i++)
            {
                // The text is taken before removal; if the friend still has no channel,
                // SendMessage may queue it again.
                string message = pendingMessages[i].Message;
                FriendRecord.ChatChannelPendingMessages.RemovePendingMessage(pendingMessages[i].Index);
                PlayerChatController.SendMessage(FriendRecord, message);
            }
        }
    }
}
