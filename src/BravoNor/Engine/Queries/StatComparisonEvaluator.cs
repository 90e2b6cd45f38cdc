namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Compares a value against an expected one; both comparisons other than Equal include the
    /// boundary.
    /// </summary>
    public static class StatComparisonEvaluator
    {
        public static bool CompareValue(int value, int expectedValue, StatComparisonOperator comparisonOperator)
        {
            switch (comparisonOperator)
            {
                case StatComparisonOperator.LessOrEqual:
                    return value <= expectedValue;
                case StatComparisonOperator.GreaterOrEqual:
                    return value >= expectedValue;
                default:
                    return value == expectedValue;
            }
        }
    }
}
