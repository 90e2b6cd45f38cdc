/*
 * Maps CheatPlayAsAI to PvpAIStrategy by number: true gives enum value 1 and false gives 0.
 */
using BravoNor.Game;

namespace BravoNor.Utilities
{
	public static class AiBooleanToEnumStrategyConverter 
	{
		public static PvpAIStrategy ConvertAiBooleanToEnum(GameConfig gameConfig)
		{
			return (PvpAIStrategy)(gameConfig.CheatPlayAsAI ? 1 : 0);
		}
	}
}
