/*
 * Displays the inbox list, caps the number of message views under its container, and announces
 * each addition through OnInboxMessageAddedSignal.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxListView : ScreenView
    {
        public GameObject MessagesContainer;

        public Text StatusText;
        public Text ProfileTitleText;

        public int MaxInboxMessagesInContainer = 10;

        public readonly Signal OnInboxMessageAddedSignal = new Signal();

        public InboxListView()
        {
        }

        #region View

        protected override void Awake()
        {
            base.Awake();
        }

        public void SetTitleText(string text)
        {
            ProfileTitleText.text = text;
        }

        public void SetStatusText(string text)
        {
            StatusText.text = text;
        }

        public void MessageAdded()
        {
            EnforceMaximumMessages();
            OnInboxMessageAddedSignal.Dispatch();
        }

        public void EnforceMaximumMessages()
        {
            // Only the excess is counted, so with 13 children and a maximum of 10 the loop
            // destroys three, at indices 12, 11 and 10. Destroy takes effect at the end of the
            // frame, so childCount does not change inside the loop and the indices stay valid. A
            // maximum of 0 clears the container.
            int numMessagesToDestroy = Mathf.Max(0, MessagesContainer.transform.childCount - MaxInboxMessagesInContainer);

            for (int i = 0; i < numMessagesToDestroy; ++i)
            {
                UnityEngine.Object.Destroy(MessagesContainer.transform.GetChild(MessagesContainer.transform.childCount - 1 - i).gameObject);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion
    }
}
