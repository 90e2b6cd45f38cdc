/*
 * End-turn button states; Disabled is the default value, zero.
 */
namespace BravoNor.Game
{
	public enum EndTurnStates
	{
		Disabled,
		OptionalEarlyEnd,
		Done,
		Interrupted
	}
}
