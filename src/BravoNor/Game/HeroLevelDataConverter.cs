/*
 * Contract converting its source into a HeroLevelData value.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public interface HeroLevelDataConverter
	{
		HeroLevelData ToHeroLevelConfig();
	}
}
