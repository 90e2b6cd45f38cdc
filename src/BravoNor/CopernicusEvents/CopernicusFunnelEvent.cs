/*
 * Holds one funnel analytics step together with the funnel version constant.
 */
namespace BravoNor.CopernicusEvents
{
    public class CopernicusFunnelEvent
    {
        /// <summary>
        /// A compile-time constant, so assemblies that reference it embed the value when they are
        /// built.
        /// </summary>
        public const int FUNNEL_VERSION = 3;

        public CopernicusFunnelEventsVersionThree FunnelEvent;
        public int TimeToComplete;
        public bool ActionTaken;
        public int EventSubtype;
    }
}
