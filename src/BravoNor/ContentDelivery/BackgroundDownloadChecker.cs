/*
 * Decides whether background bundle downloads may run. A device flagged as low-end always returns
 * false. Otherwise the result is the inverse of the DisableAssetBundleDownload preference. The
 * checker is created once, during static initialization.
 */
using BravoNor.Application;

namespace BravoNor.ContentDelivery
{
	public class BackgroundDownloadChecker
	{
		private static readonly LowEndDeviceChecker LowEndDeviceChecker = LowEndDeviceCheckerFactory.GetFactoryInstance(DefineReader.GetInstance()).CreateLowEndDeviceChecker();

		public static bool IsBackgroundDownloadingEnabled()
		{
			if (LowEndDeviceChecker.IsLowEndDevice())
			{
				return false;
			}
			return !global::AssetBundlePrefs.DisableAssetBundleDownload;
		}
	}
}
