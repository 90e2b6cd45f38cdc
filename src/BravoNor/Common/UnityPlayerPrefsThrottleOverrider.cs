/*
 * Stores throttle overrides as player-prefs floats under "ThrottleOverride_" plus the throttle
 * key, and dispatches ThrottleValueChangedSignal with the key whenever an override is written or
 * removed. ClearAllOverrides covers every GatsFeatureToggleKeys and CopernicusTables name and
 * signals for each one, even when no override existed. ClearOverride signals only when an override
 * was actually present.
 */
using BravoNor.Utilities;

namespace BravoNor.Common
{
    public class UnityPlayerPrefsThrottleOverrider : ThrottleOverrider
    {
        private const string PREFS_PREFIX = "ThrottleOverride_";

        [Inject] public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

        [Inject] public ThrottleValueChangedSignal ThrottleValueChangedSignal { private get; set; }

        public void ClearAllOverrides()
        {
            // Enumerating the enums reaches every known key without tracking which ones were set;
            // an override stored under a key outside both enums is not cleared here.
            foreach (var toggleName in (GatsFeatureToggleKeys[]) System.Enum.GetValues(typeof(GatsFeatureToggleKeys)))
            {
                var key = GetPrefsKey(toggleName.ToString());
                PlayerPrefsProvider.DeleteKey(key);
                ThrottleValueChangedSignal.Dispatch(toggleName.ToString());
            }
            foreach (var toggleName in (CopernicusTables[]) System.Enum.GetValues(typeof(CopernicusTables)))
            {
                var key = GetPrefsKey(toggleName.ToString());
                PlayerPrefsProvider.DeleteKey(key);
                ThrottleValueChangedSignal.Dispatch(toggleName.ToString());
            }
        }

        public void ClearOverride(string throttleKey)
        {
            // The presence check keeps listeners from being notified when nothing was removed.
            if (IsOverrideSet(throttleKey))
            {
                var key = GetPrefsKey(throttleKey);
                PlayerPrefsProvider.DeleteKey(key);
                ThrottleValueChangedSignal.Dispatch(throttleKey);
            }
        }

        public bool IsOverrideSet(string throttleKey)
        {
            var key = GetPrefsKey(throttleKey);
            return PlayerPrefsProvider.HasKey(key);
        }

        public float GetOverrideValue(string throttleKey)
        {
            var key = GetPrefsKey(throttleKey);
            return PlayerPrefsProvider.GetFloat(key);
        }

        public void SetOverride(string throttleKey, float value)
        {
            var key = GetPrefsKey(throttleKey);
            PlayerPrefsProvider.SetFloat(key, value);
            // Dispatches even when the new value equals the old one, so listeners refresh after
            // every set.
            ThrottleValueChangedSignal.Dispatch(throttleKey);
        }

        private string GetPrefsKey(string throttleKey)
        {
            // For example, key "Foo" maps to "ThrottleOverride_Foo".
            return string.Format("{0}{1}", PREFS_PREFIX, throttleKey);
        }
    }
}
