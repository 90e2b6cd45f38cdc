/*
 * Records the current presence status ID as the last presence before broadcasting offline. That
 * order keeps the status from before the pause, not the offline one.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
   public class OnApplicationPausedCommand : Command
   {
      public OnApplicationPausedCommand()
      {
      }

      [Inject]
      public IxlaRiaUser IxlaRiaUser
      {
         get;
         set;
      }

      [Inject]
      public PresenceBroadcastSignal PresenceBroadcastSignal
      {
         get;
         set;
      }

      public override void Execute()
      {
         IxlaRiaUser.LastPlayerPresence = IxlaRiaUser.PlayerPresence.StatusID;
         PresenceBroadcastSignal.Dispatch(UserPresenceStandardStatusID.Offline);
      }
   }
}
