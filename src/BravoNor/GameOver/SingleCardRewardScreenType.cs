/*
 * Marks a single-card reward screen as belonging to a loss or a win.
 */
namespace BravoNor.GameOver
{
	public enum SingleCardRewardScreenType
	{
		Loss,
		Win
	}
}
