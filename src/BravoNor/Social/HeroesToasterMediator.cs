/*
 * Extends the library's toast mediator in two ways. Registering plays the chat-toast sound once.
 * After DisableChatIconSignal fires, the close button no longer closes this toast, because the
 * flag is never reset for the rest of this mediator's life. OnRemove unsubscribes after the base
 * cleanup.
 */
using UnityEngine;
using IxlaRia;
using strange.extensions.signal.impl;
using BravoNor.Game;

namespace BravoNor.Social
{
    public class HeroesToasterMediator : ToastViewMediator
    {
        private const string CHAT_SHOWN_SOUND_SIGNAL = "Play_ChatToast_Shown";

        [Inject]
        public DisableChatIconSignal DisableChatIconSignal { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        private bool DisabledChatIcon = false;

        public override void OnRegister()
        {
            base.OnRegister();
            DisableChatIconSignal.AddListener(OnChatIconDisabledCallback);
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(CHAT_SHOWN_SOUND_SIGNAL));
        }

        public override void OnRemove()
        {
            base.OnRemove();
            DisableChatIconSignal.RemoveListener(OnChatIconDisabledCallback);
        }

        protected override void OnCloseButtonClicked()
        {
            // Returning before the base call means no close handling runs at all once the chat
            // icon has been disabled.
            if (DisabledChatIcon) return;
            base.OnCloseButtonClicked();
        }

        private void OnChatIconDisabledCallback()
        {
            DisabledChatIcon = true;
        }
    }
}
