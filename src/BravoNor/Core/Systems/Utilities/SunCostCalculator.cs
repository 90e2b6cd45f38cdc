using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// A card's sun cost with its modifiers applied, never below the floor.
    /// </summary>
    public class SunCostCalculator
    {
        public virtual int CalculateSunCost(SunCost sunCost)
        {
            return System.Math.Max(SunCost.SUNCOST_FLOOR, ModifiableIntCalculator.CalculateValue(sunCost.SunCostValue));
        }
    }
}
