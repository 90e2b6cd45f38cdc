/*
 * Decides whether a feature toggle is on for this user. It compares the user's sampling key with
 * the throttle's sampling value for the toggle's enum name, and it falls back to false when the
 * throttle is not ready.
 */
using LanroNix.Copernicus;
using BravoNor.Engine;

namespace BravoNor.Common
{
    public class ThrottleLookup
    {
        public ThrottleLookup()
        {
        }

        [Inject] public IThrottleProvider IThrottleProvider { private get; set; }

        [Inject] public SamplingKeyProvider SamplingKeyProvider { private get; set; }

        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public virtual bool IsThrottleEnabled(GatsFeatureToggleKeys featureToggleKey)
        {
            var throttle = IThrottleProvider.GetThrottle();

            // Guards against an uninitialized throttle, so a lookup before the throttle loads
            // reads as disabled rather than failing.
            if (!throttle.IsInitialized())
            {
                ChannelLogger.LogError("NET",
                    string.Format(
                        "ThrottleProvider was uninitialized when Throttle Key {0} was tested. Returning false.",
                        featureToggleKey));
                return false;
            }

            var key = featureToggleKey.ToString();

            var samplingValue = throttle.GetSamplingValueFor(key);

            var userSamplingKey = SamplingKeyProvider.GetSamplingKey();

            // The check is a strict less-than: with a sampling value of 50, a user key of 49 is
            // enabled and 50 is not, so a value of 0 enables no user whose key is zero or greater.
            var isEnabled = userSamplingKey < samplingValue;

            ChannelLogger.LogVerbose("NET",
                string.Format("Throttle lookup of {0} returned {1}. User rolled a {2}. Throttle enabled == {3}", key,
                    samplingValue, userSamplingKey, isEnabled));

            return userSamplingKey < samplingValue;
        }
    }
}
