using System;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Compares an actual value with an expected one: Equal, actual &lt;= expected, or actual &gt;= expected.
    /// </summary>
    public static class StatComparisonEvaluator
    {
        public static bool CompareValue(int actualValue, int expectedValue, StatComparisonOperator comparisonOperator)
        {
            switch (comparisonOperator)
            {
                case StatComparisonOperator.Equal:
                    return actualValue == expectedValue;
                case StatComparisonOperator.LessOrEqual:
                    return actualValue <= expectedValue;
                case StatComparisonOperator.GreaterOrEqual:
                    return actualValue >= expectedValue;
                default:
                    throw new ArgumentOutOfRangeException("comparisonOperator", comparisonOperator, null);
            }
        }
    }
}
