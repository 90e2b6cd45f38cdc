/*
 * Creates FriendRecords and gives each one the two injected shared signals, so a new record can
 * dispatch presence and chat-channel events at once. Both overloads do the same wiring and differ
 * only in which record constructor they use.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class FriendRecordFactory : IFriendRecordFactory
    {
        [Inject]
        public OnFriendPresenceUpdatedSignal GlobalFriendPresenceUpdatedSignal { private get; set; }

        [Inject]
        public OnFriendChatChannelAdded OnFriendChatChannelAdded { private get; set; }

        public FriendRecordFactory()
        {

        }

        public FriendRecord GetNewFriendRecord(NimbleBridge_FriendsUser user)
        {
            FriendRecord newFriendRecord = new FriendRecord(user);
            // Wired straight after construction; a record built directly with new has no signals
            // until SetSignals is called.
            newFriendRecord.SetSignals(GlobalFriendPresenceUpdatedSignal, OnFriendChatChannelAdded);
            return newFriendRecord;
        }

        public FriendRecord GetNewFriendRecord(string personaId, string displayName)
        {
            FriendRecord newFriendRecord = new FriendRecord(personaId, displayName);
            newFriendRecord.SetSignals(GlobalFriendPresenceUpdatedSignal, OnFriendChatChannelAdded);
            return newFriendRecord;
        }
    }
}
