/*
 * Chooses and returns the MakeIntros implementation to use.
 */
namespace BravoNor.Game
{
	public interface IntroDecider
	{
		MakeIntros Decide();
	}
}
