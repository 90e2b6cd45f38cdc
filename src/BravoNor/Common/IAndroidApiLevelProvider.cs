/*
 * Returns the device's Android API level as an integer.
 */
namespace BravoNor.Common
{
	public interface IAndroidApiLevelProvider
	{
		int GetApiLevel();
	}
}
