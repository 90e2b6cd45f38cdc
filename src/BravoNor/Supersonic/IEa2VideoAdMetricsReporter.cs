/*
 * Reports a named metrics event for a named ad placement.
 */
namespace BravoNor.Supersonic
{
    public interface IEa2VideoAdMetricsReporter
    {
        void ReportEvent( string placementName, string eventName );
    }
}
