/*
 * Parameterless Strange signal that carries no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
   public class CachePlayerIdentitySignal : Signal
   {
      public CachePlayerIdentitySignal()
      {
      }
   }
}
