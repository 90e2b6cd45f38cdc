/*
 * Maps the injected game error code to the end-of-game state held in the shared gameplay event
 * data. Unlike the app-quit command, this one dispatches no signal.
 */
using BravoNor.Core.Utilities;

using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordGameFailedEndOfGameStateCommand : RecordEndOfGameStateCommand
    {
        public RecordGameFailedEndOfGameStateCommand() { }
        
        [Inject]
        public GameErrorCode GameErrorCode { private get; set; }
        
        public override void Execute()
        {
            // Only the two disconnection codes count as a network error. Every other code,
            // including one added later, is recorded as a server error.
            if (GameErrorCode == GameErrorCode.FindGameDisconnection || GameErrorCode == GameErrorCode.GameDisconnection)
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState = CopernicusGameplayEndOfGameState.NetworkError;
            }
            else
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState = CopernicusGameplayEndOfGameState.ServerError;
            }
        }
    }
}
