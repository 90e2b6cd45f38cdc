/*
 * Parameterless signal that the binder ties to the friends database clearing command.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
   public class InvalidateFriendsDatabaseSignal : Signal
   {
      public InvalidateFriendsDatabaseSignal()
      {
      }
   }
}
