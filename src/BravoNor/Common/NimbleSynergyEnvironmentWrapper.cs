/*
 * Provides the device and Synergy ids by forwarding to the bridge Synergy environment component,
 * which is fetched once when the wrapper is built.
 */
namespace BravoNor.Common
{
    public class NimbleSynergyEnvironmentWrapper : NimbleSynergyEnvironment
    {
        private readonly NimbleBridge_SynergyEnvironment WrappedNimbleEnvironment;

        public NimbleSynergyEnvironmentWrapper()
        {
            this.WrappedNimbleEnvironment = NimbleBridge_SynergyEnvironment.GetComponent();
        }

        public string GetEaDeviceId()
        {
            return WrappedNimbleEnvironment.GetEADeviceId();
        }

        public string GetSynergyId()
        {
            return WrappedNimbleEnvironment.GetSynergyId();
        }
    }
}
