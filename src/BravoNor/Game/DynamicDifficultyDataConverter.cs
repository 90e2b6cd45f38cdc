/*
 * Contract converting its source into a list of dynamic difficulty configs.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;

namespace BravoNor.Game
{
	public interface DynamicDifficultyDataConverter
	{
		List<DynamicDifficultyConfig> ToDynamicDifficultyConfig();
	}
}
