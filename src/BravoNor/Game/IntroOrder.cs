/*
 * Which side's intro comes first; OpponentPlayerFirst is the default value.
 */
namespace BravoNor.Game
{
	public enum IntroOrder
	{
		OpponentPlayerFirst,
		LocalPlayerFirst
	}
}
