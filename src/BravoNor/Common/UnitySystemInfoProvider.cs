/*
 * Passes Unity's SystemInfo operating system and device model strings through unchanged.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class UnitySystemInfoProvider : SystemInfoProvider
	{
		public string GetOperatingSystemVersion()
		{
			return SystemInfo.operatingSystem;
		}

		public string GetDeviceModel()
		{
			return SystemInfo.deviceModel;
		}
	}
}
