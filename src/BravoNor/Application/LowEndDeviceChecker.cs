/*
 * A single yes-or-no query for whether the device counts as low-end.
 */
namespace BravoNor.Application
{
	public interface LowEndDeviceChecker
	{
		bool IsLowEndDevice();
	}
}
