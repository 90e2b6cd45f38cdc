using BravoNor.Engine;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Ignores the effect itself. It matches when the game's current (zero-based) turn, compared
    /// with the expected turn through the operator, holds true.
    /// </summary>
    public class TurnCountComparer : EffectComparer
    {
        private readonly TurnCountGetter Getter;
        private readonly int Turn;
        private readonly StatComparisonOperator ComparisonOperator;

        public TurnCountComparer(TurnCountGetter getter, int turn, StatComparisonOperator comparisonOperator)
        {
            Getter = getter;
            Turn = turn;
            ComparisonOperator = comparisonOperator;
        }

        public bool Matches(Effect effect)
        {
            return StatComparisonEvaluator.CompareValue(Getter.GetTurnCount(), Turn, ComparisonOperator);
        }
    }
}
