/*
 * Serializable quest constraint holding a sun cost threshold and an operator. ToEntityQuery copies
 * them into a new SunCostComparisonQuery on each call, for matching entities by sun cost.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
using BravoNor.Quests;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class SunCountConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int SunCost { get; set; }
        public StatComparisonOperator Operator { get; set; }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new SunCostComparisonQuery
            {
                SunCost = SunCost,
                ComparisonOperator = Operator,
            };
        }
    }
}
