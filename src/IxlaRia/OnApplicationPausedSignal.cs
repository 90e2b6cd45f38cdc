/*
 * Parameterless signal dispatched by the lifecycle handler on pause.
 */
using strange.extensions.signal.impl;

using IxlaRia;
using UnityEngine;

namespace IxlaRia
{
   public class OnApplicationPausedSignal : Signal
   {
      public OnApplicationPausedSignal()
      {
      }
   }
}
