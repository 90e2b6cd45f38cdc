/*
 * Chat screen view that owns the buttons, the message input, the header texts and the container of
 * TextMessageView rows. It reports user actions through Strange signals that PlayerChatMediator
 * handles. Assigning FriendRecord fires a signal so the mediator can refresh the header and the
 * online state. MessageAdded trims the container to the configured message limit, raises signals
 * by message direction and type, and reorders rows by timestamp. It then scrolls to the bottom
 * after a forced layout rebuild.
 */
using Newtonsoft.Json.Linq;
using BravoNor.Application;
using BravoNor.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    public class PlayerChatView : ScreenView
    {
        public GameObject MessagesContainer;
        public Button ChallengeButton;
        public InputField MessageInput;
        public TextEntryComponent MessageInputComponent;
        public Button SubmitButton;
        public Button ProfileButton;
        public Text StatusText;
        public Text ProfileTitleText;

        /// <summary>
        /// Created at field initialization, so the signals exist before Awake and before any
        /// mediator subscribes.
        /// </summary>
        public readonly strange.extensions.signal.impl.Signal OnChallengeButtonClickedSignal = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal OnProfileButtonClickedSignal = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal OnSubmitButtonClickedSignal = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal<string> OnMessageChangedSignal = new strange.extensions.signal.impl.Signal<string>();
        public readonly strange.extensions.signal.impl.Signal OnIncomingMessageAddedSignal = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal OnOutgoingMessageAddedSignal = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal OnSystemMessageAddedSignal = new strange.extensions.signal.impl.Signal();
        public readonly strange.extensions.signal.impl.Signal OnFriendRecordSetSignal = new strange.extensions.signal.impl.Signal();

        /// <summary>
        /// Set by SetOfflineMode and read by the mediator to decide whether submit may be enabled.
        /// </summary>
        public bool IsOffline { get; set; }

        private FriendRecord friendRecord;
        public FriendRecord FriendRecord
        {
            // Dispatches on every assignment, even for null or an unchanged value, so listeners
            // must handle null.
            set
            {
                friendRecord = value;
                OnFriendRecordSetSignal.Dispatch();
            }

            get
            {
                return friendRecord;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            ViewUtils.BindSignalToButton(ChallengeButton, OnChallengeButtonClickedSignal);
            ViewUtils.BindSignalToButton(ProfileButton, OnProfileButtonClickedSignal);
            ViewUtils.BindSignalToButton(SubmitButton, OnSubmitButtonClickedSignal);
            // The entry component is optional. Without it, no select callback is attached.
            if (MessageInputComponent != null) 
            {
                MessageInputComponent.OnTextInputSelectedAction = OnTextInputSelected;
            }
              
            // Submit starts disabled.
            SubmitButtonSetInteractable(false);
        }

        public void OnMessageValueChanged(string newText)
        {
            OnMessageChangedSignal.Dispatch(newText);
        }

        public void OnTextInputSelected()
        {

        }

        /// <summary>
        /// Ending an edit submits only if the submit button is currently interactable, so empty or
        /// offline input is not sent.
        /// </summary>
        public void OnTextInputEndEdit(string newText)
        {            
            SendMessageOnKeyboardDismiss();
        }

        public string GetTextMessage()
        {
            return MessageInput.text;
        }

        /// <summary>
        /// Disables submit along with clearing the text. On Windows the field is then reactivated
        /// so typing can continue without selecting it again.
        /// </summary>
        public void ResetInputField()
        {
            MessageInput.text = string.Empty;
            SubmitButtonSetInteractable(false);            
            if (DefineReader.GetInstance().IsWindows(true))
            {
                MessageInput.ActivateInputField();
            }
        }

        public void SetTitleText(string text)
        {
            ProfileTitleText.text = text;
        }

        public void SetStatusText(string text)
        {
            StatusText.text = text;
        }

        public void SubmitButtonSetInteractable(bool interactable)
        {
             if (SubmitButton != null)
             {
                SubmitButton.interactable = interactable;
             }
        }

        public void MessageInputSetInteractable(bool interactable)
        {
            if (MessageInput != null)
            {
                MessageInput.interactable = interactable;
            }
        }

        public void SetOfflineMode(bool isOffline)
        {
            IsOffline = isOffline;

            // Going offline disables both input and submit.
            if (IsOffline)
            {
                SubmitButtonSetInteractable(false);
                MessageInputSetInteractable(false);
            }
            else
            {
                MessageInputSetInteractable(true);
                // Coming online re-enables input. Submit turns on only if text is already present;
                // with empty text it keeps its current state.
                if (!IsOffline && MessageInput.text.Length > 0)
                {
                    SubmitButtonSetInteractable(true);
                }
            }
        }

        public void ClearAllMessages()
        {
            // to properly do a complete cleanup that doesn't leak memory we
            // need to destroy the actual objects, not just their parents
            var messageComponents = MessagesContainer.GetComponentsInChildren<TextMessageView>(true);

            // The lookup above includes inactive rows, so hidden messages are destroyed too.
            for(var iter = 0; iter < messageComponents.Length; iter++)
            {
                Destroy(messageComponents[iter].gameObject);
            }
        }

        private void SendMessageOnKeyboardDismiss()
        {
            if (SubmitButton.interactable)
            {
                OnSubmitButtonClickedSignal.Dispatch();
            }
        }

        /// <summary>
        /// Forces an immediate layout rebuild of the container and then waits one frame, so the
        /// scroll rect sees the new content size before it is repositioned.
        /// </summary>
        private IEnumerator WaitForMessageContainerLayoutComplete()
        {
            var rectTransform = (RectTransform)MessagesContainer.transform;
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
            yield return null;
        }

        /// <summary>
        /// A normalized position of 0, the default, is the bottom of a vertical ScrollRect. Values
        /// outside 0..1 are clamped; for example, 1.4 becomes 1.
        /// </summary>
        private IEnumerator RepositionList(float normalizedPosition = 0.0f)
        {
            yield return StartCoroutine(WaitForMessageContainerLayoutComplete());

            // Only the first ScrollRect found under this view is moved. Without one, nothing
            // happens.
            var scrollRect = GetComponentInChildren<ScrollRect>();
            if (null != scrollRect)
            {
                scrollRect.verticalNormalizedPosition = Mathf.Clamp01(normalizedPosition);
            }
        }

        private void ScrollToBottom()
        {
            StartCoroutine(RepositionList());
        }

        /// <summary>
        /// Only active rows are collected. After sorting, each row's sibling index is set to its
        /// sorted position, so the container's child order matches message time.
        /// </summary>
        private void SortOnTimeStamp()
        {
            var textMessageViews = MessagesContainer.GetComponentsInChildren<TextMessageView>();
            List<TextMessageView> views = new List<TextMessageView>(textMessageViews);

            views.Sort(CompareTimeStamp);

            for (int i = 0; i < views.Count; i++)
            {
                views[i].transform.SetSiblingIndex(i);
            }
        }

        /// <summary>
        /// Orders rows by TimeStamp ascending. Equal timestamps fall back to instance ID so ties
        /// have a fixed order; for example, two rows at 1000 are ordered by their IDs.
        /// </summary>
        int CompareTimeStamp(TextMessageView a, TextMessageView b)
        {
            int out_val = a.TimeStamp.CompareTo(b.TimeStamp);
            if (out_val == 0)
            {
                out_val = a.GetInstanceID().CompareTo(b.GetInstanceID());
            }

            return out_val;
        }

        public void MessageAdded(ChatEventRecord.ChatEventDirection eventDirection, ChatEventRecord.ChatEventType eventType)
        {     
            // remove unneeded messages from view
            int amountOfChildren = MessagesContainer.transform.childCount;
            // For example, 55 children with a limit of 50 gives 5 to delete, and fewer children
            // than the limit clamp to 0. Trimming runs before sorting, so it targets the front of
            // the current sibling order.
            int maxMessagesAllowed = IxlaRiaConfig.GetInt(GeneralConfigKey.ChatMaxMessagesDisplayed);
            int chatItemsToDelete = Mathf.Max(0, amountOfChildren - maxMessagesAllowed);
            
            for (int i = 0; i < chatItemsToDelete; i++)
            {
                Destroy(MessagesContainer.transform.GetChild(0).gameObject);
            }

            // Direct incoming and outgoing messages each raise their own signal. Any system event
            // raises the system signal regardless of direction.
            if (eventDirection == ChatEventRecord.ChatEventDirection.Incoming && eventType == ChatEventRecord.ChatEventType.DirectChatEvent)
            {
                OnIncomingMessageAddedSignal.Dispatch();
            }

            if (eventDirection == ChatEventRecord.ChatEventDirection.Outgoing && eventType == ChatEventRecord.ChatEventType.DirectChatEvent)
            {
                OnOutgoingMessageAddedSignal.Dispatch();
            }

            if (eventType == ChatEventRecord.ChatEventType.SystemEvent)
            {
                OnSystemMessageAddedSignal.Dispatch();
            }

            // Sorting runs after every addition, so rows are in time order before the view scrolls
            // to the newest.
            SortOnTimeStamp();
            ScrollToBottom();
        }

        /// <summary>
        /// Clears the click listeners added in Awake and any value-changed listeners on the input
        /// before the base teardown.
        /// </summary>
        protected override void OnDestroy()
        {
            ChallengeButton.onClick.RemoveAllListeners();
            ProfileButton.onClick.RemoveAllListeners();
            SubmitButton.onClick.RemoveAllListeners();
            MessageInput.onValueChanged.RemoveAllListeners();
            base.OnDestroy();
        }

        /// <summary>
        /// Set by the mediator from the friend's challengeable flag.
        /// </summary>
        public void UpdateChallengeButton(bool active)
        {
            ChallengeButton.interactable = active;            
        }
    }
}
