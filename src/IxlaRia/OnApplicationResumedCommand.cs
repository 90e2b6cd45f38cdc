/*
 * Dispatches the broadcast-last-presence signal without arguments, as the counterpart to the pause
 * command's offline broadcast.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
   public class OnApplicationResumedCommand : Command
   {
      public OnApplicationResumedCommand()
      {
      }

      [Inject]
      public PresenceBroadcastLastSignal BroadcastLastPlayerPresence
      {
         get;
         set;
      }       

      public override void Execute()
      { 
         BroadcastLastPlayerPresence.Dispatch();    
      }
   }
}
