/*
 * Returns a device identifier string.
 */
namespace BravoNor.Common
{ 
	public interface UniqueDeviceIdentifierProvider
    {
        string GetUniqueDeviceId();
	}
}
