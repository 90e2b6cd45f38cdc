/*
 * Starts recovery of unfulfilled Origin purchases by initializing the shared handler. The command
 * calls no Retain, so nothing here holds it open for the asynchronous entitlement query.
 */
namespace BravoNor.Origin
{
    public class InitializeOriginRecoveredTransactionHandlerCommand : BravoNor.Application.TimedCommand
    {
        public InitializeOriginRecoveredTransactionHandlerCommand()
        {
        }

        [Inject]
        public OriginRecoveredTransactionHandler OriginRecoveredTransactionHandler { private get; set; }

        protected override void OnExecute()
        {
            OriginRecoveredTransactionHandler.Initialize();
        }
    }
}
