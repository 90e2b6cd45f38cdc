/*
 * Broadcasts the offline presence status. Unlike the pause command, it stores no last presence
 * first.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
   public class OnApplicationQuitCommand : Command
   {
      public OnApplicationQuitCommand()
      {
      }

      [Inject]
      public PresenceBroadcastSignal PresenceBroadcastSignal
      {
         get;
         set;
      }

      public override void Execute()
      {
         PresenceBroadcastSignal.Dispatch(UserPresenceStandardStatusID.Offline);
      }
   }
}
