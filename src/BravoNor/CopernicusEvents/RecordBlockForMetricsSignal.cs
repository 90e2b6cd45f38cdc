/*
 * A StrangeIoC signal that passes one engine BlockRecord to each listener per dispatch.
 */
namespace BravoNor.CopernicusEvents
{
    public class RecordBlockForMetricsSignal : strange.extensions.signal.impl.Signal<Engine.Records.BlockRecord>
    {
    }
}
