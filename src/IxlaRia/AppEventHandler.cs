/*
 * Unity component that forwards Unity's application pause and quit callbacks to optional
 * delegates. Each delegate is invoked only when something is attached to it, and the pause
 * callback passes Unity's paused flag straight through.
 */
using UnityEngine;

namespace IxlaRia
{
   public class AppEventHandler : MonoBehaviour
   {
      public delegate void ApplicationPausedDelegate(bool pause);
      public ApplicationPausedDelegate OnApplicationPaused;

      public delegate void ApplicationQuitDelegate();
      public ApplicationQuitDelegate OnApplicationExit;

      private void OnApplicationPause(bool paused)
      {
         if (null != OnApplicationPaused)
         {
            OnApplicationPaused(paused);
         }
      }

      private void OnApplicationQuit()
      {
         if (null != OnApplicationExit)
         {
            OnApplicationExit();
         }
      }
   }
}
