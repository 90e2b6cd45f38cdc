/*
 * Supplies the device's identifier as a string.
 */
namespace BravoNor.Utilities
{
    public interface DeviceInfoProvider
    {
        string GetDeviceId();
    }
}
