/*
 * A StrangeIoC signal that passes one int argument to each listener per dispatch.
 */
namespace BravoNor.CopernicusEvents
{
    public class RecordCardPlayedForMetricsSignal : strange.extensions.signal.impl.Signal<int>
    {
    }
}
