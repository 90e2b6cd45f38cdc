namespace BravoNor.CopernicusEvents
{
    public static class InputConstants
    {
        /// <summary>
        /// Stopwatch times are in seconds; telemetry reports milliseconds.
        /// </summary>
        public const float SecondsToMillisecondsConversion = 1000f;
    }
}
