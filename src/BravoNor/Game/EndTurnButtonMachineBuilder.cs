using BravoNor.Utilities;

namespace BravoNor.Game
{
    /// <summary>
    /// Builds the transition table behind the end-turn button. The four states are Disabled,
    /// OptionalEarlyEnd (cards still playable), Done (nothing playable) and Interrupted. Each
    /// transition names a from-state, an event, a to-state and an EndTurnButtonHandler action. For
    /// example, Disabled receiving CardsPlayable moves to OptionalEarlyEnd and calls
    /// SetOptionalEarlyEnd. If NoCardsPlayable follows, it moves to Done and calls SetDone.
    /// TurnEnded then moves back to Disabled and calls EndTurn.
    /// </summary>
    public class EndTurnButtonMachineBuilder 
    {
        public GenericStateMachine<EndTurnStates, EndTurnEvents> BuildStateMachine(EndTurnButtonHandler endTurnHandler) 
        {
            var stateMachine = new GenericStateMachine<EndTurnStates, EndTurnEvents>();

            stateMachine.AddEventHandler(EndTurnStates.Disabled, EndTurnEvents.CardsPlayable, EndTurnStates.OptionalEarlyEnd, endTurnHandler.SetOptionalEarlyEnd);
            stateMachine.AddEventHandler(EndTurnStates.Disabled, EndTurnEvents.NoCardsPlayable, EndTurnStates.Done, endTurnHandler.SetDone);
 
            // Interrupted remembers nothing by itself. The resume event chosen by the caller
            // decides whether the button returns to OptionalEarlyEnd or Done.
            stateMachine.AddEventHandler(EndTurnStates.Interrupted, EndTurnEvents.ResumeOptionalEarlyEnd, EndTurnStates.OptionalEarlyEnd, endTurnHandler.SetOptionalEarlyEnd);
            stateMachine.AddEventHandler(EndTurnStates.Interrupted, EndTurnEvents.ResumeDone, EndTurnStates.Done, endTurnHandler.SetDone);
            stateMachine.AddEventHandler(EndTurnStates.Interrupted, EndTurnEvents.ForceEndTurn, EndTurnStates.Disabled, endTurnHandler.DisableButtonTemporarily);

            stateMachine.AddEventHandler(EndTurnStates.OptionalEarlyEnd, EndTurnEvents.TurnEnded, EndTurnStates.Disabled, endTurnHandler.EndTurn);
            // There is no CardsPlayable transition out of Done, so moving back to OptionalEarlyEnd
            // has to go through Disabled or Interrupted.
            stateMachine.AddEventHandler(EndTurnStates.OptionalEarlyEnd, EndTurnEvents.NoCardsPlayable, EndTurnStates.Done, endTurnHandler.SetDone);
            stateMachine.AddEventHandler(EndTurnStates.OptionalEarlyEnd, EndTurnEvents.TurnInterruptedByOtherPhase, EndTurnStates.Interrupted, endTurnHandler.DisableButtonTemporarily);
            stateMachine.AddEventHandler(EndTurnStates.OptionalEarlyEnd, EndTurnEvents.ForceEndTurn, EndTurnStates.Disabled, endTurnHandler.DisableButtonTemporarily);
            // DisableInput changes the state to Disabled but runs an empty action, so the button's
            // look and animator are left untouched.
            stateMachine.AddEventHandler(EndTurnStates.OptionalEarlyEnd, EndTurnEvents.DisableInput, EndTurnStates.Disabled, () => {});

            stateMachine.AddEventHandler(EndTurnStates.Done, EndTurnEvents.TurnEnded, EndTurnStates.Disabled, endTurnHandler.EndTurn);
            stateMachine.AddEventHandler(EndTurnStates.Done, EndTurnEvents.TurnInterruptedByOtherPhase, EndTurnStates.Interrupted, endTurnHandler.DisableButtonTemporarily);
            stateMachine.AddEventHandler(EndTurnStates.Done, EndTurnEvents.ForceEndTurn, EndTurnStates.Disabled, endTurnHandler.DisableButtonTemporarily);
            stateMachine.AddEventHandler(EndTurnStates.Done, EndTurnEvents.DisableInput, EndTurnStates.Disabled, () => {});

            return stateMachine;
        }
    }
}
