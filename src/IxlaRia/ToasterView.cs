/*
 * Toast view that shows one chat message and closes itself after a delay. GenerateMessage fills in
 * the text, and one AutoDismiss method picks the delay and starts the countdown coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	public class ToasterView : ScreenView
	{
        public Text PlayerChatInviteText;
        public ChatEventRecord InChatEventRecord;
        public FriendRecord InFriendRecord;

        /// <summary>
        /// Set by the AutoDismiss methods immediately before the coroutine that reads it starts.
        /// </summary>
        private float TimeToDismiss;
        public float SecondsOnScreen = 3.5f;
        public float SecondsOnScreenWhileInQueue = 2.5f;
        public int MaxChatMessageLength = 200;

        public void AutoDismissQueued()
        {
        	TimeToDismiss = SecondsOnScreenWhileInQueue;
        	StartCoroutine(WaitAndRetractToaster());
        }

        public void AutoDismissRegular()
        {
        	TimeToDismiss = SecondsOnScreen;
        	StartCoroutine(WaitAndRetractToaster());
        }

        public void GenerateMessage(ChatEventRecord chatEventRecord, FriendRecord friendRecord)
        {
            InChatEventRecord = chatEventRecord;
            InFriendRecord = friendRecord;
            
            string text;
            if (chatEventRecord.EventType == ChatEventRecord.ChatEventType.DirectChatEvent)
            {
                // Direct chat messages are prefixed with the friend's display name; other event
                // types show only the message text.
                text = string.Format("{0}: {1}", friendRecord.DisplayName, chatEventRecord.Message);
            }
            else
            {
                text = chatEventRecord.Message;
            }
            // The length check is made after the name prefix. For example, with a limit of 200, a
            // 230-character text becomes its first 200 characters plus "...", 203 characters in
            // total.
            if (text.Length > MaxChatMessageLength)
            {
                text = string.Format("{0}...", text.Substring(0, MaxChatMessageLength));
            }

            PlayerChatInviteText.text = text;
        }

        protected IEnumerator WaitAndRetractToaster()
        {
            // WaitForSeconds counts scaled game time.
            yield return new WaitForSeconds(TimeToDismiss);
            Close();
        }
    }
}
