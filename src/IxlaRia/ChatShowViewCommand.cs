/*
 * Opens the chat view for a friend and, for friends whose version supports channels, asks the chat
 * service to create a channel if none exists.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using System;

namespace IxlaRia
{
    public class ChatShowViewSignal : Signal<FriendRecord> { }

    public class ChatShowViewCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public PlayerChatController PlayerChatController { private get; set; }

        [Inject]
        public NimbleChatService ChatService { private get; set; }

        public override void Execute()
        {
            PlayerChatController.ShowPlayerChatView(FriendRecord);

            // Versions at or above ChannelSupportMinimumVersion get a channel; older ones rely on
            // direct sends in PlayerChatController.
            if (FriendRecord.IxlaRiaVersion.CompareTo(IxlaRiaConfig.ChannelSupportMinimumVersion) >= 0)
            {
                ChatService.CreateChatChannelWithFriendIfMissing(FriendRecord);
            }        
        }
    }
}
