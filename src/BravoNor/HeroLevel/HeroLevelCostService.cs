/*
 * Two hero level contracts. One turns a list of group costs into the cost info for a level, and
 * the other gives the costs of the next upgrade for a hero id.
 */
using System.Collections.Generic;

namespace BravoNor.HeroLevel
{
	public interface HeroLevelCostsCalculator
	{
		 HeroLevelCostInfo CalculcateCostInfoForLevel( List<BravoNor.Core.Data.GroupCost> costs);
	}

	public interface HeroLevelCostsService
	{
		HeroLevelInfo GetCostsForNextLevelUpgrade(string heroId);
	}
}
