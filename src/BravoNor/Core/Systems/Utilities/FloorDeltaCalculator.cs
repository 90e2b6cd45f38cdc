namespace BravoNor.Core.Systems.Utilities
{
    public static class FloorDeltaCalculator
    {
        /// <summary>
        /// The part of a change that can be applied to a value without taking it below the floor:
        /// the whole change, or, when that would go below, only what brings the value down to the
        /// floor.
        /// </summary>
        public static int FloorDelta(int delta, int currentValue, int floor)
        {
            if (currentValue + delta >= floor)
            {
                return delta;
            }
            return System.Math.Min(0, floor - currentValue);
        }
    }
}
