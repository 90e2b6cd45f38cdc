/*
 * Parameterless Strange signal with no payload for its listeners.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
   public class InitializeNimbleIdentitySignal : Signal
   {
      public InitializeNimbleIdentitySignal()
      {
      }
   }
}
