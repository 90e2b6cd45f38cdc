using BravoNor.Game;

namespace BravoNor.Application
{
	/// <summary>
	/// "Low end device" checker used on iOS; currently never reports a low end device.
	/// </summary>
	public class IosLowEndDeviceChecker : LowEndDeviceChecker
	{
		/// <summary>
		/// Always false, so callers on iOS never take a low-end path.
		/// </summary>
		public bool IsLowEndDevice()
		{
			return false;
		}
	}
}
