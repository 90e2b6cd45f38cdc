/*
 * Player constraint that supplies a CardsInHandQuery built from NumCards and ComparisonOperator.
 * The PlayerConstraintData base calls CreateQuery and pairs the result with the faction and the
 * injected services to build its PlayerComparer.
 */
using System;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Queries;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class PlayerCardsInHandContraintData : PlayerConstraintData
    {
        public int NumCards { get; set; }
        public StatComparisonOperator ComparisonOperator { get; set; }
        
        public override string GetName()
        {
            return "Cards In Hand";
        }

        protected override EntityQuery CreateQuery()
        {
            return new CardsInHandQuery
            {
                NumCards = NumCards,
                ComparisonOperator = ComparisonOperator
            };
        }
    }
}
