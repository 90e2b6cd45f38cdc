/*
 * Starts the recovered purchase transaction handler's polling loop when this timed command
 * executes.
 */
using BravoNor.Application;

namespace BravoNor.Common
{
    public class InitializeNimbleRecoveredTransactionHandlerCommand : TimedCommand
    {
        [Inject]
        public NimbleRecoveredTransactionHandler NimbleRecoveredTransactionHandler { private get; set; }

        protected override void OnExecute()
        {
            this.NimbleRecoveredTransactionHandler.Initialize();
        }
    }
}
