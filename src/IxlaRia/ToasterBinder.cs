/*
 * Makes ToasterController a single shared instance, binds the toast view to ToastViewMediator, and
 * routes ToasterShowSignal to ToasterShowCommand.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;

namespace IxlaRia
{
    public class ToasterBinder : BinderHelper
    {
        public override void BindInjections()
        {
            BindTypeToSingleton<ToasterController>();
        }

        public override void BindMediators()
        {
            BindViewToMediator<ToasterView, ToastViewMediator>();      
        }

        public override void BindCommands()
        {
            BindSignalToCommand<ToasterShowSignal, ToasterShowCommand>();
        }
    }
}
