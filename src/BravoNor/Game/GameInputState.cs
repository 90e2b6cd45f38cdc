/*
 * Declares the game's input states as an enum; members are numbered 0 through 10 in declaration
 * order.
 */
namespace BravoNor.Game
{
	public enum GameInputState
	{
		Default,
		NotAccepted,
		Animating,
		SelectCardToPlayInactive,
		SelectCardToPlayActive,
		SelectPlayCardTarget,
		SelectTriggeredEffectPrimaryTarget,
		SelectTriggeredEffectSecondaryTarget,
		SelectPlaySuperblock,
		SelectPlaySuperblockTarget,
		WaitingForTurolTurnToEnd
	}
}
