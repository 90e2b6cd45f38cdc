/*
 * Decides whether the ad feature is on. The remote IncentivizedAds2 toggle must be enabled, and
 * the device must be supported: not Windows, not low-end, and on Android running an API level
 * missing from the disallowed list. The checks run on every call, in that order, and stop at the
 * first one that fails.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Supersonic
{
	public class SupersonicFeatureThrottle : ISupersonicFeatureThrottle
	{
		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }
		[Inject]
		public DefineReader Defines { private get; set; }
		[Inject]
		public IAndroidApiLevelProvider AndroidApiLevelProvider { private get; set; }
		[Inject]
		public IDisallowedAndroidApiLevelsProvider DisallowedAndroidApiLevelsProvider { private get; set; }
		[Inject]
		public LowEndDeviceChecker LowEndDeviceChecker { private get; set; }
        
        public bool IsSupersonicEnabled()
		{
			return ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.IncentivizedAds2) && IsDeviceSupported();
		}
		
		private bool IsDeviceSupported()
		{
			return !Defines.IsWindows() && !LowEndDeviceChecker.IsLowEndDevice() && IsAndroidOsVersionSupported();
		}

		private bool IsAndroidOsVersionSupported()
		{
			if(Defines.IsAndroid())
			{
				ICollection<int> disallowedApiLevels = DisallowedAndroidApiLevelsProvider.GetDisallowedApiLevels();
				int apiLevel = AndroidApiLevelProvider.GetApiLevel();
				// For example, if the list holds 19 and the device reports 19, the feature is off;
				// any unlisted level passes.
				return !disallowedApiLevels.Contains(apiLevel);
			}
			return true;
		}

	}
}
