/*
 * Inputs to the end-turn button's state logic, including a forced end.
 */
namespace BravoNor.Game
{
	public enum EndTurnEvents
	{
		CardsPlayable,
		NoCardsPlayable,
		TurnEnded,
		TurnInterruptedByOtherPhase,
		ResumeOptionalEarlyEnd,
		ResumeDone,
		ForceEndTurn,
		DisableInput
	}
}
