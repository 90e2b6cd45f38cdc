/*
 * Holds a hero's current level with the next level's calculated cost info and its configured group
 * costs; ToString prints "null" when no configured costs are set.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine.Utilities;

namespace BravoNor.HeroLevel
{
    public class HeroLevelInfo
    {
        public HeroLevelCostInfo NextLevelCosts;
        public List<GroupCost> ConfiguredCosts;
        public int CurrentLevel;


        public override string ToString()
        {
            var configuredCosts = ConfiguredCosts == null ? "null" : ListUtilities.ListToString(ConfiguredCosts, ", ");
            return $"CurrentLevel: {CurrentLevel}, NextLevelCosts: {NextLevelCosts}, ConfiguredCosts: {configuredCosts}";
        }
    }
}
