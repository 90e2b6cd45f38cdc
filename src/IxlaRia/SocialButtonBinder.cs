/*
 * Makes SocialButtonController a single shared instance, binds the social button view to its
 * mediator, and routes the visibility signal to its command.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;

namespace IxlaRia
{
    public class SocialButtonBinder : BinderHelper
    {
        public override void BindInjections()
        {
            BindTypeToSingleton<SocialButtonController>();
        }

        public override void BindMediators()
        {
            BindViewToMediator<SocialButtonView, SocialButtonMediator>();
        }

        public override void BindCommands()
        {
            BindSignalToCommand<SocialButtonSetVisibilitySignal, SocialButtonSetVisibilityCommand>();
        }
    }
}
