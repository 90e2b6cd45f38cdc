/*
 * Keys that select player behaviour: Plants (the default) or Zombies.
 */
namespace BravoNor.Game
{
	public enum PlayerBehaviorKeys
	{
		Plants,
		Zombies
	}
}
