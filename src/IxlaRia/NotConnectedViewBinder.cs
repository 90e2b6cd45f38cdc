/*
 * Binds the not-connected view to its mediator, and binds the connection gate signal and the
 * network-unavailable signal to their commands; it adds no injections.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace IxlaRia
{
    public class NotConnectedViewBinder : BinderHelper
    {
        public override void BindInjections()
        {
        }

        public override void BindMediators()
        {
            BindViewToMediator<NotConnectedView, NotConnectedMediator>();
        }

        public override void BindCommands()
        {
            BindSignalToCommand<SocialNetworkConnectionGateSignal, SocialNetworkConnectionGateCommand>();
            BindSignalToCommand<ShowNetworkNotAvailableScreenSignal, ShowNetworkNotAvailableScreenCommand>();
        }
    }
}
