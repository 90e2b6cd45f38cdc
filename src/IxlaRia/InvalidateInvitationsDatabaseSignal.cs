/*
 * Parameterless signal that the binder ties to the invitations database clearing command.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
   public class InvalidateInvitationsDatabaseSignal : Signal
   {
      public InvalidateInvitationsDatabaseSignal()
      {
      }
   }
}
