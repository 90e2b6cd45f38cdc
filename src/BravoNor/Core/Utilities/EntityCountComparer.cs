/*
 * Effect filter that ignores the effect passed in and instead counts the entities matching Query
 * at the moment Matches is called. It compares that count, as the left operand, against
 * ExpectedCount under ComparisonOperator. For example, with three matching entities and
 * ExpectedCount 2, the operator decides 3 against 2.
 */
using BravoNor.Engine;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Utilities
{
    public class EntityCountComparer : EffectComparer
    {
        private readonly int ExpectedCount;
        private readonly StatComparisonOperator ComparisonOperator;
        private readonly EntityQuery Query;
        private readonly EntityFinder Finder;

        public EntityCountComparer(int expectedCount, 
            StatComparisonOperator comparisonOperator, 
            EntityQuery query, 
            EntityFinder finder)
        {
            ExpectedCount = expectedCount;
            ComparisonOperator = comparisonOperator;
            Query = query;
            Finder = finder;
        }

        public bool Matches(Effect effect)
        {
            var num = Finder.FindEntities(Query).Count;
            return StatComparisonEvaluator.CompareValue(
                num, ExpectedCount, ComparisonOperator);
        }
    }
}
