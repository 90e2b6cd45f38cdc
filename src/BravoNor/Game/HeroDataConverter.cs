/*
 * Contract converting its source into a HeroConfig.
 */
using BravoNor.Core.Data;

namespace BravoNor.Game
{
	public interface HeroDataConverter
	{
		HeroConfig ToHeroConfig();
	}
}
