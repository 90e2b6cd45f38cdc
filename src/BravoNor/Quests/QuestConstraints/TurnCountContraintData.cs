/*
 * Quest constraint on the turn number. ToComparer resolves the TurnCountGetter from the binder and
 * builds a TurnCountComparer holding the operator and the shifted turn value.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Queries;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class TurnCountContraintData : QuestConstraintData, GameStateConstraintData
    {
        public int Turn { get; set; }
        public StatComparisonOperator ComparisonOperator { get; set; }

        public string GetName()
        {
            return "Turn Count";
        }

        public EffectComparer ToComparer( IInjectionBinder binder )
        {
            TurnCountGetter getter = binder.GetInstance<TurnCountGetter>();

            // Turn is really 0 indexed
            int turn = Turn - 1;
            // For example, a configured Turn of 1 is passed as 0, and a Turn of 3 is passed as 2.
            return new TurnCountComparer(getter, turn, ComparisonOperator);
        }
    }
}
