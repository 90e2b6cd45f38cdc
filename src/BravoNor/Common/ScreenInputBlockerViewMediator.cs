/*
 * Listens to EnableScreenInputBlockerSignal while registered and passes each bool to the view's
 * SetEnabled. Removing the listener in OnRemove stops later dispatches from reaching this view.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class ScreenInputBlockerViewMediator : Mediator
    {
        [Inject]
        public ScreenInputBlockerView View { private get; set; }

        [Inject]
        public EnableScreenInputBlockerSignal EnableScreenInputBlockerSignal { private get; set; }

        public override void OnRegister()
        {
            EnableScreenInputBlockerSignal.AddListener(HandleEnableScreenInputBlockerSignal);
        }

        public override void OnRemove()
        {
            EnableScreenInputBlockerSignal.RemoveListener(HandleEnableScreenInputBlockerSignal);
        }

        void HandleEnableScreenInputBlockerSignal(bool enable)
        {
            View.SetEnabled(enable);
        }
    }
}
