/*
 * Returns the operating system version and the device model as strings.
 */
using System;

namespace BravoNor.Common
{
	public interface SystemInfoProvider
	{
		String GetOperatingSystemVersion();
		String GetDeviceModel();
	}
}
