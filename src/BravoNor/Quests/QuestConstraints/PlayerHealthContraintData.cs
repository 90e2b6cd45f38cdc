/*
 * Player constraint that tests the player's health. CreateQuery returns a HealthComparisonQuery
 * built from Health and ComparisonOperator, and the PlayerConstraintData base combines it with
 * Faction and injected services into a PlayerComparer.
 */
using System;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class PlayerHealthContraintData : PlayerConstraintData
    {
        public int Health { get; set; }
        public StatComparisonOperator ComparisonOperator { get; set; }

        public override string GetName()
        {
            return "Player Health";
        }

        protected override EntityQuery CreateQuery()
        {
            return new HealthComparisonQuery
            {
                HealthValue = Health,
                ComparisonOperator = ComparisonOperator,
            };
        }
    }
}
