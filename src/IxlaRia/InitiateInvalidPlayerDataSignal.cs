/*
 * Parameterless signal that the binder maps to the command starting player data invalidation.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
   public class InitiateInvalidPlayerDataSignal : Signal
   {
      public InitiateInvalidPlayerDataSignal()
      {
      }
   }
}
