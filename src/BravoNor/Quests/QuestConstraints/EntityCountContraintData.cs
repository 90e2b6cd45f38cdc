/*
 * Quest constraint on how many entities match. Its child constraints are combined into one query,
 * and ToComparer pairs that query with the injected EntityFinder in an EntityCountComparer, which
 * tests the count against Count using ComparisonOperator.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Queries;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    [Serializable]
    public class EntityCountContraintData : QueryContainerConstraintData, GameStateConstraintData
    {
        public int Count { get; set; }
        public StatComparisonOperator ComparisonOperator { get; set; }

        public string GetName()
        {
            return "Object Count";
        }

        public EffectComparer ToComparer( IInjectionBinder binder )
        {
            var query = CreateQueryFromChildConstraints();
            var finder = binder.GetInstance<EntityFinder>();
            return new EntityCountComparer( Count, ComparisonOperator, query, finder );
        }
    }
}
