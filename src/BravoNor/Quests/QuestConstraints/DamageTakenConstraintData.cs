/*
 * Serializable quest constraint holding a damage-taken threshold and a comparison operator.
 * ToEntityQuery copies both into a new DamageTakenComparisonQuery each call, so edits reach only
 * queries built afterwards.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
using BravoNor.Quests;

namespace BravoNor.Quests.QuestConstraints
{

    [Serializable]
    public class DamageTakenConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int DamageTaken { get; set; }
        public StatComparisonOperator Operator { get; set; }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new DamageTakenComparisonQuery
            {
                DamageTakenValue = DamageTaken,
                ComparisonOperator = Operator,
            };
        }
    }
}
