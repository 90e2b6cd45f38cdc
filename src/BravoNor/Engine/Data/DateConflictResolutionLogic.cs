/*
 * Rules for settling two date values: keep the highest or lowest UTC timestamp, or set once.
 */
namespace BravoNor.Engine.Data
{
    public enum DateConflictResolutionLogic
    {
        HighestValueInUtcTimestampFormat,
        LowestValueInUtcTimestampFormat,
        SetOnce
    }
}
