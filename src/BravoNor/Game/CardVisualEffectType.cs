/*
 * Card visual effect kinds; Slow is the only value, so it is also the default.
 */
namespace BravoNor.Game
{
	public enum CardVisualEffectType
	{
		Slow
	}
}
