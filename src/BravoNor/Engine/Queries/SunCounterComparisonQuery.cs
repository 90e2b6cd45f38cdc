/*
 * Matches entities with a SunCounter whose unspent sun, the calculated amount minus the amount
 * used, compares to SunCounterValue under ComparisonOperator.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;
namespace BravoNor.Engine.Queries
{

/// <summary>
/// Flags for players whose sun value compares to a specific value.
/// </summary>
public sealed class SunCounterComparisonQuery : Query
{
    public StatComparisonOperator ComparisonOperator { get; set; }

    public int SunCounterValue { get; set; }

    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var sunCounter = entity.GetComponent<SunCounter>();
        if (sunCounter == null)
        {
            return false;
        }
        // If the calculated amount is 5 and 2 have been used, sun is 3, and 3 is what gets
        // compared with SunCounterValue.
        int sun = ModifiableIntCalculator.CalculateValue(sunCounter.Amount) - sunCounter.AmountUsed;
        return StatComparisonEvaluator.CompareValue(sun, SunCounterValue, ComparisonOperator);
    }
}
}
