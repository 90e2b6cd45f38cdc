namespace BravoNor.Common
{
	/// <summary>
	/// IsOnWifi and IsOnline are separate flags. Code that needs to know the device is online
	/// should test IsOnline rather than IsOnWifi.
	/// </summary>
	public interface IReachabilityDetector
	{
		/// <summary>
		/// Gets a value indicating whether this instance is on wifi.
		/// </summary>
		/// <value><c>true</c> if this instance is on wifi; otherwise, <c>false</c>.</value>
		bool IsOnWifi
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is on line.
		/// </summary>
		/// <value><c>true</c> if this instance is on line; otherwise, <c>false</c>.</value>
		bool IsOnline
		{
			get;
		}
	}
}
