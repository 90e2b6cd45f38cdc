/*
 * Variant that skips the network and persona checks: any callback status counts as invoked. It
 * dispatches the signal, which also releases the command through the base listener, and then sets
 * the flag.
 */
using NimbleCommands;

namespace IxlaRia
{
   public class InitializeNimbleEditorCommand : InitializeNimbleIdentityCommand
   {
      public InitializeNimbleEditorCommand()
      {
      }

      public override void InitializedNimbleIdentityCallback(NimbleCommandStatus commandStatus)
      {
         OnNimbleInitializeInvokedSignal.Dispatch();
         IxlaRiaWrapper.Instance.ServiceStatus.NimbleInitializeInvoked = true;
      }
   }
}
