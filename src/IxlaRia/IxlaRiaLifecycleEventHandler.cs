/*
 * Turns the AppEventHandler delegates into Strange signals: pause dispatches the paused signal and
 * resume dispatches the resumed signal. OnStart must be called to attach its handlers. When the
 * application quits, it detaches them again and dispatches nothing.
 */
using UnityEngine;

namespace IxlaRia
{
   public class IxlaRiaLifecycleEventHandler
   {
      public IxlaRiaLifecycleEventHandler()
      {
      }

      #region Signals

      [Inject]
      public OnApplicationPausedSignal OnApplicationPausedSignal { get; set; }

      [Inject]
      public OnApplicationResumedSignal OnApplicationResumedSignal { get; set; }

      #endregion

      #region Dependencies

      [Inject]
      public AppEventHandler EventHandler { get; set; }

      #endregion

      public void OnStart()
      {
         HookupAppEventHandler();
      }

      private void HookupAppEventHandler()
      {
         // += keeps any other handlers already attached to the component's delegates, and
         // UnhookEventHandler removes only these two.
         EventHandler.OnApplicationExit += OnApplicationExit;
         EventHandler.OnApplicationPaused += OnApplicationPaused;
      }

      private void OnApplicationPaused(bool paused)
      {
         // Unity reports both directions through one callback: true means paused, and false means
         // resumed.
         if (paused)
         {
            OnApplicationPausedSignal.Dispatch();
         }
         else
         {
            OnApplicationResumedSignal.Dispatch();
         }
      }

      private void OnApplicationExit()
      {
         OnExit();
      }

      private void OnExit()
      {
         UnhookEventHandler();
      }

      private void UnhookEventHandler()
      {
         EventHandler.OnApplicationExit    -= OnApplicationExit;
         EventHandler.OnApplicationPaused -= OnApplicationPaused;
      }
   }
}
