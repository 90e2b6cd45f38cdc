/*
 * Supplies one attribute, "device", holding DeviceInfoProvider's device id lower-cased with the
 * invariant culture, in a new dictionary on each call.
 */
using System.Collections.Generic;
using BravoNor.Utilities;

namespace BravoNor.Draper
{
    public class DeviceInfoDraperAttributesProvider : DraperAttributesProviderInterface
    {
        [Inject]
        public DeviceInfoProvider DeviceInfoProvider { private get; set; }

        public virtual Dictionary<string, string> GetAttributes()
        {
            return new Dictionary<string, string>
            {
                {"device", DeviceInfoProvider.GetDeviceId().ToLowerInvariant()}
            };
        }
    }
}
