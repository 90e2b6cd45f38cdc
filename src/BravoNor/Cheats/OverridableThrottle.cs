/*
 * Returns the sampling value for a throttle key. A local override is used when one is set, and
 * logged at verbose level. Otherwise the value comes from the GATS throttle. Initialization state
 * is taken only from GATS, so overrides do not make the throttle count as initialized.
 */
using LanroNix.Utilities;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Cheats
{
	public class OverridableThrottle : IThrottle
	{
		[Inject] public GatsThrottle GatsThrottle { private get; set; }
		[Inject] public ThrottleOverrider ThrottleOverrider { private get; set; }
		[Inject] public ChannelLogger ChannelLogger { private get; set; }

		public bool IsInitialized()
		{
			return GatsThrottle.IsInitialized();
		}

		public double GetSamplingValueFor(string key)
		{
			if (ThrottleOverrider.IsOverrideSet(key))
			{
				var localOverride = ThrottleOverrider.GetOverrideValue(key);
				ChannelLogger.LogVerbose("NET", string.Format("Local override set for GATS throttle {0}, returning {1}", key, localOverride));
				return localOverride;
			}
			else
			{
				return GatsThrottle.GetSamplingValueFor(key);
			}
		}
	}
}
