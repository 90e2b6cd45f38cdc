/*
 * A StrangeIoC signal that carries one CopernicusUIBehaviorEvent to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class ReportUIBehaviorTelemetrySignal : Signal<CopernicusUIBehaviorEvent>
    {
    }
}
