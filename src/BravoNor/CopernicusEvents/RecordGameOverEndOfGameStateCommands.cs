/*
 * Each command here picks one end-of-game outcome and writes it to the shared gameplay event
 * holder's common data. Two of them first read the outcome already stored, so the order in which
 * these commands run decides the final value: a later win keeps an earlier opponent concession or
 * disconnect, and a player concession keeps an earlier network or server error. PvP connectivity
 * from the model refines concessions into inactivity or disconnect.
 */
namespace BravoNor.CopernicusEvents
{
    using Multiplayer.Networking;

    public class RecordGameWonEndOfGameStateCommand : RecordEndOfGameStateCommand
    {
        /// <summary>
        /// A win does not overwrite an earlier opponent-conceded or opponent-disconnected reason,
        /// so those outcomes keep their more specific state.
        /// </summary>
        public override void Execute()
        {
            if (DidPlayerReallyEarnThisWin())
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState =
                    CopernicusGameplayEndOfGameState.Won;
            }
        }

        private bool DidPlayerReallyEarnThisWin()
        {
            // The stored state is nullable; when nothing has been recorded yet, null differs from
            // both opponent outcomes, so the method returns true and the win is written.
            CopernicusGameplayEndOfGameState? gameOverReason =
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState;

            return gameOverReason != CopernicusGameplayEndOfGameState.OpponentConceded
            && gameOverReason != CopernicusGameplayEndOfGameState.OpponentDisconnected;
        }
    }

    public class RecordGameLostEndOfGameStateCommand : RecordEndOfGameStateCommand
    {
        public override void Execute()
        {
            // No earlier state is checked here, so a loss replaces any stored outcome, including
            // errors or opponent concessions.
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState =
                CopernicusGameplayEndOfGameState.Lost;
        }
    }

    public class RecordPlayerConcededEndOfGameStateCommand : RecordEndOfGameStateCommand
    {
        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        /// <summary>
        /// Network and server errors set earlier are kept, so a forced concession does not hide
        /// them.
        /// </summary>
        public override void Execute()
        {
            if (IsAGameStateWeShouldNotPave())
            {
                return;
            }

            // MatchType.IsPvp() is tested first, so in a PvE match PlayerConnectivity is never
            // read and the result is PlayerConceded.
            if (IsInactivePvpPlayer())
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState =
                    CopernicusGameplayEndOfGameState.PlayerInactivity;
            }
            else
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState =
                    CopernicusGameplayEndOfGameState.PlayerConceded;
            }
        }

        private bool IsAGameStateWeShouldNotPave()
        {
            // A null state matches neither error value, so with nothing stored the concession is
            // recorded.
            CopernicusGameplayEndOfGameState? gameOverReason =
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState;

            return gameOverReason == CopernicusGameplayEndOfGameState.NetworkError
            || gameOverReason == CopernicusGameplayEndOfGameState.ServerError;
        }

        private bool IsInactivePvpPlayer()
        {
            // A PvP player marked inactive is recorded as inactivity rather than a concession.
            return MatchType.IsPvp() && PvpModel.PlayerConnectivity == Connectivity.Inactive;
        }
    }

    public class RecordOpponentConcededEndOfGameStateCommand : RecordEndOfGameStateCommand
    {
        [Inject]
        public PvpModel PvpModel { private get; set; }

        /// <summary>
        /// This command reads no match type and no earlier state, so it always overwrites the
        /// stored outcome, choosing between the two values only by opponent connectivity.
        /// </summary>
        public override void Execute()
        {
            // A concession from an opponent who is not Connected is recorded as a disconnect.
            if (PvpModel.OpponentConnectivity == Connectivity.Connected)
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState =
                    CopernicusGameplayEndOfGameState.OpponentConceded;
            }
            else
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState =
                    CopernicusGameplayEndOfGameState.OpponentDisconnected;
            }
        }
    }
}
