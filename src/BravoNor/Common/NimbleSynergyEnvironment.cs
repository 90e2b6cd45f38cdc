/*
 * Returns two identifier strings: a device id and a synergy id.
 */
namespace BravoNor.Common
{
	public interface NimbleSynergyEnvironment
	{
		string GetEaDeviceId();
		string GetSynergyId();
	}
}
