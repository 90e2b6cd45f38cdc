using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// The sun a player may still spend this turn: the counter's amount, never below the floor,
    /// less what is used.
    /// </summary>
    public class SunCountCalculator
    {
        public virtual int GetAvailableSun(SunCounter sunCounter)
        {
            int total = System.Math.Max(SunCounter.SUN_FLOOR, ModifiableIntCalculator.CalculateValue(sunCounter.Amount));
            return total - sunCounter.AmountUsed;
        }
    }
}
