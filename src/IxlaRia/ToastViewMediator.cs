using UnityEngine;
using strange.extensions.mediation.impl;

namespace IxlaRia
{
    /// <summary>
    /// Changes how the toast's close press works: the toast closes and opens chat with the stored
    /// friend only when the chat event allows it.
    /// </summary>
    public class ToastViewMediator : ScreenMediator
    {
        [Inject]
        public ToasterView View { get; set; }

        [Inject]
        public ChatShowViewSignal ChatShowViewSignal { get; set; }

        [Inject]
        public ToasterController ToasterController { get; set; }

        protected override void OnCloseButtonClicked()
        {
            // When this returns false the press does nothing, and the toast is left to its timed
            // auto-dismiss.
            if (View.InChatEventRecord.AllowToastPressToChat())
            {
                base.OnCloseButtonClicked();
                ChatShowViewSignal.Dispatch(View.InFriendRecord);
            }
        }
    }
}
