/*
 * Profile screen view that exposes challenge and remove buttons and a title, with signals that
 * PlayerProfileMediator subscribes to.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
    public class PlayerProfileView : ScreenView
    {
        [SerializeField]
        public Button ChallengeButton;

        [SerializeField]
        public Button RemoveButton;

        [SerializeField]
        public TextMeshProUGUI ProfileTitleText;

        /// <summary>
        /// Not initialized here. Awake creates these signals, so they are null until Awake runs.
        /// </summary>
        public strange.extensions.signal.impl.Signal OnChallengeButtonClickedSignal;
        public strange.extensions.signal.impl.Signal OnRemoveButtonClickedSignal;
        public strange.extensions.signal.impl.Signal OnFriendRecordSetSignal;

        private FriendRecord friendRecord;
        /// <summary>
        /// Setting a record before Awake would dispatch on a null signal. After Awake, each
        /// assignment, including null, fires OnFriendRecordSetSignal.
        /// </summary>
        public FriendRecord FriendRecord
        {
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

            OnFriendRecordSetSignal = new strange.extensions.signal.impl.Signal();
            OnChallengeButtonClickedSignal = new strange.extensions.signal.impl.Signal();
            OnRemoveButtonClickedSignal = new strange.extensions.signal.impl.Signal();
            ViewUtils.BindSignalToButton(ChallengeButton, OnChallengeButtonClickedSignal);
            ViewUtils.BindSignalToButton(RemoveButton, OnRemoveButtonClickedSignal);
        }

        public void SetTitleText(string text)
        {
            ProfileTitleText.text = text;
        }

        /// <summary>
        /// Only disables the button. Nothing in this view re-enables it, so the disabled state
        /// lasts for the view's lifetime.
        /// </summary>
        public void DisableRemoveFriend()
        {
            RemoveButton.interactable = false;
        }

        /// <summary>
        /// Clears the click listeners bound in Awake before the base teardown.
        /// </summary>
        protected override void OnDestroy()
        {
            ChallengeButton.onClick.RemoveAllListeners();
            RemoveButton.onClick.RemoveAllListeners();
            base.OnDestroy();
        }
    }
}
