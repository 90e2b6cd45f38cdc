/*
 * Mediator for the feature unlock toast. On registration it localizes the title and forwards the
 * view's continue button signal to FeatureUnlockToastScreenDismissedSignal; on removal it detaches
 * that listener.
 */
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
// ReSharper disable InconsistentNaming

namespace BravoNor.Quests
{
    public class FeatureUnlockToastScreenMediator : Mediator
    {
        [Inject] public FeatureUnlockToastScreenView View { private get; set; }
        [Inject] public FeatureUnlockToastScreenDismissedSignal FeatureUnlockToastScreenDismissedSignal { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            // The title's authored text serves as the localization key and is overwritten with its
            // translation, so this must run once per view.
            View.TitleText.text = LocalizationMapper.TranslateString(View.TitleText.text);
            View.OnContinueButtonClickedSignal.AddListener(HandleButtonPressed);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnContinueButtonClickedSignal.RemoveListener(HandleButtonPressed);
        }

        public void HandleButtonPressed()
        {
            FeatureUnlockToastScreenDismissedSignal.Dispatch();
        }
    }
}
