/*
 * Registers the telemetry model and its send signal as singletons so every injection shares one
 * instance; it binds no mediators or commands.
 */
namespace IxlaRia
{
    public class IxlaRiaTelemetryBinders : BinderHelper
    {
        public override void BindInjections()
        {
            BindTypeToSingleton<IxlaRiaTelemetryModel>();
            BindTypeToSingleton<SendIxlaRiaTelemetrySignal>();
        }

        public override void BindMediators()
        {
        }

        public override void BindCommands()
        {
        }
    }
}
