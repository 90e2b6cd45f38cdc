/*
 * Supplies a device id by returning the device model string that Unity reports.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Utilities{
	public class UnityDeviceInfoProvider : DeviceInfoProvider {

		public string GetDeviceId()
		{
			return UnityEngine.SystemInfo.deviceModel;
		}
		//https://docs.unity3d.com/ScriptReference/SystemInfo.html
	}
}
