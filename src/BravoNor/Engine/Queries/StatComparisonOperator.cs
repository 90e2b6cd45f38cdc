/*
 * How a stat compares to a value: equal, at most or at least; Equal is the default.
 */
namespace BravoNor.Engine.Queries
{
    public enum StatComparisonOperator
    {
        Equal,
        LessOrEqual,
        GreaterOrEqual
    }
}
