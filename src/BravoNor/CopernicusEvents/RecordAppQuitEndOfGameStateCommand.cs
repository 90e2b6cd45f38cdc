/*
 * Marks the current game as ended by app quit and asks gameplay tracking to finish. It skips both
 * steps when no user is loaded or when an end-of-game call has already gone out this session.
 */
using BravoNor.Identity;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordAppQuitEndOfGameStateCommand : RecordEndOfGameStateCommand
    {
        public RecordAppQuitEndOfGameStateCommand() { }
        
        [Inject]
        public EndCopernicusGameplayTrackingSignal EndCopernicusGameplayTrackingSignal { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        public override void Execute()
        {
            if (!UserService.IsUserLoaded()) return;
            
            // Returning here keeps an end state that was already reported this session from being
            // overwritten.
            if (CopernicusGameplayEventDataHolder.HasSentEndGameCallForThisSession) return;
            
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.EndOfGameState = CopernicusGameplayEndOfGameState.QuitApp;
            EndCopernicusGameplayTrackingSignal.Dispatch();
        }
    }
}
