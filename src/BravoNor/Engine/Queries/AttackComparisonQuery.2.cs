namespace BravoNor.Engine.Queries;

/// <summary>
/// Flags for units whose attack value compares to a specific value.
/// </summary>
public sealed class AttackComparisonQuery : Query
{
    /// <summary>
    /// The operator's default is the first StatComparisonOperator member, so set it explicitly.
    /// </summary>
    public StatComparisonOperator ComparisonOperator { get; set; }

    public int AttackValue { get; set; }
}
