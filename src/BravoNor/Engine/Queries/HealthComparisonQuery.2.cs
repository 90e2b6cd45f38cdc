namespace BravoNor.Engine.Queries;

/// <summary>
/// Flags for units whose health value compares to a specific value.
/// </summary>
public sealed class HealthComparisonQuery : Query
{
    /// <summary>
    /// Both properties default to zero values, so set them explicitly when building this query.
    /// </summary>
    public StatComparisonOperator ComparisonOperator { get; set; }

    public int HealthValue { get; set; }
}
