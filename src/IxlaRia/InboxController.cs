/*
 * Builds and maintains the inbox screen. ShowInboxView loads the list screen once, subscribes to
 * the inbox database's add and remove signals and replays the records already stored, so one code
 * path creates views for both old and new messages. Each record gets a prefab chosen by its
 * content format, parented under the list's message container and placed first, and the list then
 * trims itself to its maximum size. Closing the screen unsubscribes and forgets the view, so the
 * next ShowInboxView builds everything again.
 */
using System.Collections.Generic;
using SimpleJSON;

namespace IxlaRia
{
    public class InboxController
    {
        [Inject]
        public IScreenLoader ScreenLoader { get; set; }

        [Inject]
        public ILocalizer Localizer { get; set; }

        /// <summary>
        /// Non-null only while the inbox screen is open. It blocks a second load and is needed by
        /// OnMessageAdded and CreateMessagePrefab.
        /// </summary>
        private InboxListView InboxListView;
        private InboxDatabase InboxDatabaseCached;
        /// <summary>
        /// Holds the views created for records, in creation order. Entries destroyed elsewhere, for
        /// example by the list's trimming, stay here until OnMessageRemoved drops them.
        /// </summary>
        private List<InboxMessageViewBase> MessageViews = new List<InboxMessageViewBase>();
        public InboxController()
        {
        }

        public void ShowInboxView()
        {
            if (InboxListView == null)
            {
                InboxListView = ScreenLoader.LoadScreenView<InboxListView>(PrefabPathConfigKey.InboxList);
                
                if (InboxListView != null)
                {
                    InboxListView.OnViewClosedSignal.AddOnce(OnInboxViewClosed);
                    
                    // Without a database the screen opens empty and receives no updates.
                    InboxDatabase inboxDatabase = GetInboxDatabase();
                    if (inboxDatabase != null)
                    {
                        inboxDatabase.MessageAddedSignal.AddListener(OnMessageAdded);
                        inboxDatabase.MessageRemovedSignal.AddListener(OnMessageRemoved);

                        // add existing messages
                        foreach(InboxRecord message in inboxDatabase.InboxRecords)
                        {
                            // Each replayed record is placed first in turn, so the last record
                            // enumerated ends up on top; for records A, B, C the screen shows C,
                            // B, A.
                            OnMessageAdded(message);
                        }
                    }
                }
            }
        }

        public void OnInboxViewClosed()
        {
            InboxDatabase inboxDatabase = GetInboxDatabase();
            if(inboxDatabase != null)
            {
                inboxDatabase.MessageAddedSignal.RemoveListener(OnMessageAdded);
                inboxDatabase.MessageRemovedSignal.RemoveListener(OnMessageRemoved);
            }
            // Only the bookkeeping is reset here; this method does not destroy the views in the
            // list.
            MessageViews.Clear();
            InboxListView = null;
        }

        private void AddMessageListener()
        {
            InboxDatabase inboxDatabase = GetInboxDatabase();
            if (inboxDatabase != null)
            {
                inboxDatabase.MessageAddedSignal.AddListener(OnMessageAdded);
            }
        }

        private void RemoveMessageListener()
        {
            InboxDatabase inboxDatabase = GetInboxDatabase();
            if(inboxDatabase != null)
            {
                inboxDatabase.MessageAddedSignal.AddListener(OnMessageAdded);
            }
        }
        
        private void OnMessageRemoved(InboxRecord message)
        {
            // Walking backwards keeps the indices of unvisited entries valid after RemoveAt. A
            // destroyed view compares equal to null under Unity's overloaded ==, so such entries
            // are purged too. Every view matching the record is removed, not just the first.
            for (int i = MessageViews.Count - 1; i >= 0; i--)
            {
                InboxMessageViewBase messageView = MessageViews[i];
                if (messageView == null)
                {
                    MessageViews.RemoveAt(i);
                }
                else if (messageView.IsRecord(message))
                {
                    UnityEngine.Object.Destroy(messageView.gameObject);
                    MessageViews.RemoveAt(i);
                }
            }
        }
        
        private void OnMessageAdded(InboxRecord message)
        {
            // A format with no prefab yields null, and the record is skipped without a view or
            // list entry.
            InboxMessageViewBase messagePrefab = CreateMessagePrefab(message);

            if (messagePrefab != null)
            {
                messagePrefab.transform.SetAsFirstSibling(); // display messages with newest on top
                messagePrefab.SetData(message);

                // Trimming runs after the new view has moved to the front. With ten views already
                // shown and a maximum of ten, the oldest view, now last, is pushed out rather than
                // the new one.
                InboxListView.MessageAdded();

                MessageViews.Add(messagePrefab);
            }
        }

        private InboxMessageViewBase CreateMessagePrefab(InboxRecord message)
        {
            string format = message.Content.Format;

            if (format == InboxMessageFormat.BasicText)
            {
                return ScreenLoader.LoadView<InboxMessageViewBase>(PrefabPathConfigKey.InboxMessageText, InboxListView.MessagesContainer);
            }
            else if(format == InboxMessageFormat.BasicAction)
            {
                return ScreenLoader.LoadView<InboxMessageViewBase>(PrefabPathConfigKey.InboxMessageAction, InboxListView.MessagesContainer);
            }
            else if(format == InboxMessageFormat.BasicClaim)
            {
                return ScreenLoader.LoadView<InboxMessageViewBase>(PrefabPathConfigKey.InboxMessageClaim, InboxListView.MessagesContainer);
            }

            return null;
        }

        private InboxDatabase GetInboxDatabase()
        {
            if (InboxDatabaseCached == null)
            {
                // A null result is not cached, so the lookup is tried again on the next call.
                InboxDatabaseCached = IxlaRiaWrapper.Instance.GetInboxDatabase();
            }
            return InboxDatabaseCached;
        }
    }
}
