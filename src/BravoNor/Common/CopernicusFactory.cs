/*
 * Chooses the metrics client. With sharing enabled, it builds a Copernicus from all the given
 * arguments; otherwise it returns a NullCopernicus and the other arguments go unused. Because the
 * method is virtual, a subclass can override it to supply another client.
 */
using LanroNix.Copernicus;
using LanroNix.Utilities;
using UnityEngine;

namespace BravoNor.Common
{
    public class CopernicusFactory
    {
        public CopernicusFactory()
        {
        }

        public virtual ICopernicus CreateCopernicus(MonoBehaviour parent, IThrottleProvider throttleProvider, string metricsServiceUrl, string product, string platform,
            string productVersion, string metricsVersion, string deviceId, ILog logger, bool sharingEnabled, IPersistor persistor,
            SamplingKeyProvider samplingKeyProvider)
        {
            if (sharingEnabled)
            {
                return new Copernicus(parent, throttleProvider, metricsServiceUrl, product, platform, productVersion, metricsVersion, deviceId, logger, persistor, samplingKeyProvider);
            }

            return new NullCopernicus();
        }
    }
}
