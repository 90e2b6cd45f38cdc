/*
 * End-turn sprite choices for the main and tricks phases, plus KeepOldValue.
 */
namespace BravoNor.Game
{
	public enum EndTurnSpriteStates
	{
		MainPhase,
		TricksPhase,
		KeepOldValue
	}
}
