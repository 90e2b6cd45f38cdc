/*
 * Adds an AppEventHandler component to the context view, binds that instance for injection, then
 * obtains the lifecycle handler and starts it. The binding must come first, because the lifecycle
 * handler's AppEventHandler dependency is injected from it when GetInstance supplies the handler.
 */
using strange.extensions.command.impl;
using strange.extensions.context.api;
using UnityEngine;

namespace IxlaRia
{
   public class SetupIxlaRiaAppEventHandlerCommand : Command
   {
      public SetupIxlaRiaAppEventHandlerCommand()
      {
      }

      [Inject(ContextKeys.CONTEXT_VIEW)]
      public GameObject ContextView { get; set; }

      [Inject]
      public strange.extensions.injector.api.IInjectionBinder InjectionBinder { get; set; }

      public override void Execute()
      {
         var eventHandler = ContextView.AddComponent<AppEventHandler>();
         InjectionBinder.Bind<AppEventHandler>().To(eventHandler);

         var lifecycleEventHandler = InjectionBinder.GetInstance<IxlaRiaLifecycleEventHandler>();
         lifecycleEventHandler.OnStart();
      }
   }
}
