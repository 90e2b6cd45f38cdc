/*
 * Mediator that fetches its ScreenView from the same object on registration and closes that view
 * when the view's close-button signal fires.
 */
using strange.extensions.mediation.impl;

namespace IxlaRia
{
    public class ScreenMediator : Mediator
    {
        public ScreenMediator() : base() { }

        public ScreenView ScreenView { get; set; }

        public override void OnRegister()
        {
            ScreenView = GetComponent<ScreenView>();
            ScreenView.OnCloseButtonClickedSignal.AddListener(OnCloseButtonClicked);
        }

        protected virtual void OnCloseButtonClicked()
        {
            ScreenView.Close();
        }

        public override void OnRemove()
        {
            // Unhooks the handler added in OnRegister, so the view stops calling this mediator.
            ScreenView.OnCloseButtonClickedSignal.RemoveListener(OnCloseButtonClicked);
        }
    }
}
