namespace BravoNor.Application
{
	/// <summary>
	/// Stub "low end device" checker to determine whether this client implementation must use low memory allocations (and
	/// other performance-preserving measures).
	/// </summary>
	public class NeverLowEndDeviceChecker : LowEndDeviceChecker
	{
		/// <summary>
		/// Always false, so a low-end code path is never chosen through this checker.
		/// </summary>
		public bool IsLowEndDevice()
		{
			return false;
		}
	}
}
