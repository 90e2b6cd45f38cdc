/*
 * Keys that select an executable factory: Main (the default) or Delay.
 */
namespace BravoNor.Game
{
	public enum ExecutableFactoryKeys
	{
		Main,
		Delay
	}
}
