/*
 * Holds three settable integers: a funnel version, the last completed funnel event and the time
 * spent so far on the current event.
 */
namespace BravoNor.Engine.Utilities
{
    public class FunnelPersistence
    {
        public int FunnelVersion { get; set; }

        public int LastCompletedFunnelEvent { get; set; }

        public int TimeSpentSoFarOnCurrentEvent { get; set; }
    }
}
