/*
 * Shows chat toasts one at a time. While a toast view is open, further requests wait in a
 * first-in, first-out queue. When the open toast closes, OnToasterViewDone clears it and shows the
 * next queued item with the shorter queued display time. A toast is skipped if the player is
 * already chatting with that persona.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxlaRia
{
    public class ToasterController
    {
        /// <summary>
        /// Non-null exactly while a toast is on screen; this is what sends new requests to the
        /// queue instead.
        /// </summary>
        private ToasterView ToasterView = null;
        private Queue<ToasterQueueItem> ToasterQueue = new Queue<ToasterQueueItem>();

        //Dependency
        [Inject]
        public IScreenLoader ScreenLoader { get; set; }

        [Inject]
        public PlayerChatController PlayerChatController { get; set; }

        public void ShowToasterView(ChatEventRecord chatEventRecord, FriendRecord friendRecord, bool isQueuedItem = false)
        {
            // This check also applies to dequeued items, so a queued toast is dropped if its chat
            // was opened while it waited.
            if (PlayerChatController.IsInChatWith(chatEventRecord.PersonaId))
            {
                return;
            }

            if (ToasterView == null)
            {
                ToasterView = ScreenLoader.LoadView<ToasterView>(PrefabPathConfigKey.Toaster);
                // Items coming from the queue use SecondsOnScreenWhileInQueue, while direct
                // requests use SecondsOnScreen.
                if (isQueuedItem) 
                {
                    ToasterView.AutoDismissQueued();
                } else {
                    ToasterView.AutoDismissRegular();
                }
                ToasterView.GenerateMessage(chatEventRecord, friendRecord);
                // AddOnce attaches the done handler for this view's close only, so it is not left
                // subscribed afterwards.
                ToasterView.OnViewClosedSignal.AddOnce(OnToasterViewDone);
            }
            else
            {
                ToasterQueue.Enqueue(new ToasterQueueItem(chatEventRecord, friendRecord));
            }
        }

        public void OnToasterViewDone()
        {
            // The field is cleared before dequeuing so the recursive ShowToasterView call loads a
            // new view rather than queueing again.
            ToasterView = null;
            if (ToasterQueue.Count > 0)
            {
                ToasterQueueItem queueItem = ToasterQueue.Dequeue();
                ShowToasterView(queueItem.ChatEventRecord, queueItem.FriendRecord, true);
            }
        }

        private struct ToasterQueueItem
        {
            public ChatEventRecord ChatEventRecord;
            public FriendRecord FriendRecord;
            public ToasterQueueItem(ChatEventRecord chatEventRecord, FriendRecord friendRecord)
            {
                ChatEventRecord = chatEventRecord;
                FriendRecord = friendRecord;
            }
        }
    }
}
