/*
 * Idle kinds taken by the hero SetIdle calls; IdleRegular is the default, zero.
 */
namespace BravoNor.Game
{
	public enum IdleType
	{
		IdleRegular,
		IdleTense,
		IdleThinking,
		IdleLose
	}
}
