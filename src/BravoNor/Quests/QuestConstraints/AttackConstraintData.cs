/*
 * Serializable quest constraint that holds an attack threshold and an operator. ToEntityQuery
 * copies both into a new AttackComparisonQuery on every call, so a property change affects only
 * queries built after it.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
using BravoNor.Quests;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class AttackConstraintData : QuestConstraintData, EntityQueryConstraintData
    {
        public int Attack { get; set; }
        public StatComparisonOperator Operator{ get; set; }

        public string GetName()
        {
            return null;
        }

        public EntityQuery ToEntityQuery()
        {
            return new AttackComparisonQuery
            {
                AttackValue = Attack,
                ComparisonOperator = Operator,                
            };
        }
    }
}
