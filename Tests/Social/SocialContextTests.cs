using System;
using IxlaRia;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Social
{
    // The social layer as the game starts it: its interface component launches the social
    // context, whose own bindings log chat messages and report the unread count back out.
    [Collection("EngineLoop")]
    public class SocialContextTests : IDisposable
    {
        public SocialContextTests()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
        }

        [Fact]
        public void FriendsMessagesCountAsUnreadUntilReadAndOldOnesDoNot()
        {
            var social = new GameObject("social").AddComponent<IxlaRiaInterface>();
            var context = (IxlaRiaInterfaceContext)Context.firstContext;
            ChatLog reported = null;
            social.ChatUnreadMessageCountChangedAction += log => reported = log;
            var received = context.GetInstance<OnChatMessageReceivedSignal>();

            received.Dispatch(ChatEventRecord.CreateDirectMsg("friend-1", "hi", 100, false), false);
            received.Dispatch(ChatEventRecord.CreateDirectMsg("friend-2", "yo", 101, false), false);
            // A message old enough to count as read adds to the log but not to the unread count.
            received.Dispatch(ChatEventRecord.CreateDirectMsg("friend-1", "earlier", 50, false), true);

            Assert.Equal(2, social.ChatGetUnreadMessageCount());
            Assert.Equal("friend-2", reported.PersonaId);
            ChatLogDatabase chats = context.GetInstance<ChatLogDatabase>();
            Assert.Equal(new[] { "hi", "earlier" }, chats.GetChatLogForPersonaId("friend-1").Log.ConvertAll(e => e.Message));

            chats.MarkAllMessagesAsRead("friend-1");
            Assert.Equal(1, social.ChatGetUnreadMessageCount());
            Assert.Equal("friend-1", reported.PersonaId);
            Assert.Equal(0, reported.CountUnread);
        }

        // A chat message arriving on a friend's channel is handed on as a received message.
        [Fact]
        public void AChatMessageOnAFriendsChannelIsHandedOnAsReceived()
        {
            new GameObject("social").AddComponent<IxlaRiaInterface>();
            var context = (IxlaRiaInterfaceContext)Context.firstContext;
            ChatEventRecord received = null;
            context.GetInstance<OnChatMessageReceivedSignal>().AddListener((record, old) => received = record);
            bool compliant = IxlaRiaUser.StaticIsCoppaCompliant;
            string player = IxlaRiaUser.StaticPersonaID;
            IxlaRiaUser.StaticIsCoppaCompliant = true;
            IxlaRiaUser.StaticPersonaID = "player-1";
            try
            {
                var listener = new ChatChannelListener { FriendRecord = new FriendRecord("friend-1", "Friend"), ChatService = context.GetInstance<NimbleChatService>() };
                listener.OnMessageReceived(null, new NimbleBridge_ChatMessage("hi"));
            }
            finally
            {
                IxlaRiaUser.StaticIsCoppaCompliant = compliant;
                IxlaRiaUser.StaticPersonaID = player;
            }

            Assert.Equal("hi", received?.Message);
        }
    }
}
