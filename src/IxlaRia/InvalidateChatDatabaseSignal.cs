/*
 * Parameterless signal that the binder maps to the chat database clearing command.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
   public class InvalidateChatDatabaseSignal : Signal
   {
      public InvalidateChatDatabaseSignal()
      {
      }
   }
}
