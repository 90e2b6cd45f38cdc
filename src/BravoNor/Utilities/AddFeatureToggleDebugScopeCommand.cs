/*
 * Builds debug menu entries that override throttle values, with one toggle per
 * GatsFeatureToggleKeys value and one per CopernicusTables value. Each toggle writes an override
 * of 1 or 0 through ThrottleOverrider under the enum name. Its label is refreshed every time and
 * shows the GatsThrottle sampling value plus an override marker. Each group has an entry that
 * clears its overrides. The Copernicus group also shows the sampling key and can force every
 * table's override to 1.
 */
using BravoNor.Common;
using BravoNor.Cheats;
using System;
using BravoNor.Game;
using LanroNix.Copernicus;

namespace BravoNor.Utilities
{
	public class AddFeatureToggleDebugScopeCommand : AddDebugMenuScopeCommand
	{
		public AddFeatureToggleDebugScopeCommand()
		{
		}

		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }
		
		[Inject]
		public ThrottleOverrider ThrottleOverrider { private get; set; }

		[Inject]
		public GatsThrottle GatsThrottle { private get; set; }

		[Inject]
		public OverridableThrottle OverridableThrottle { private get; set; }

		[Inject]
		public SamplingKeyProvider SamplingKeyProvider { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			BuildGatsFeatureToggleCheats(entrySet);
			BuildCopernicusThrottleCheats(entrySet);
		}

		private void BuildGatsFeatureToggleCheats(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry(@" Throttles/Feature Toggles/000ClearOverrides", @"~Clear Overrides~", ClearsGatsFeatureToggleOverrides);
			
			GatsFeatureToggleKeys[] values = (GatsFeatureToggleKeys[]) Enum.GetValues(typeof(GatsFeatureToggleKeys));
			
			foreach( GatsFeatureToggleKeys key in values )
			{
				string throttleKeyString = key.ToString();
				// The key is copied so the label lambda reads this iteration's value, and the
				// toggle callback captures the per-iteration throttleKeyString.
				GatsFeatureToggleKeys localThrottleKey = key;

				// The initial toggle state is read from ThrottleLookup once, when the entries are
				// built.
				var throttleEntry = entrySet.AddToggleEntry(@" Throttles/Feature Toggles/" + throttleKeyString, 
					() => FormatThrottleLabel(localThrottleKey.ToString()), 
					ThrottleLookup.IsThrottleEnabled(key), (bool arg) => ThrottleOverrider.SetOverride(throttleKeyString, arg ? 1.0f : 0.0f));

				throttleEntry.AlwaysRefreshLabel = true;
			}
		}

		void ClearsGatsFeatureToggleOverrides()
		{
			GatsFeatureToggleKeys[] values = (GatsFeatureToggleKeys[]) Enum.GetValues(typeof(GatsFeatureToggleKeys));
			
			foreach( GatsFeatureToggleKeys key in values )
			{
				string throttleKeyString = key.ToString();
				ThrottleOverrider.ClearOverride(throttleKeyString);
			}
		}

		string FormatThrottleLabel(string featureToggleKey)
		{
			bool isOverrideSet = ThrottleOverrider.IsOverrideSet(featureToggleKey);
			double samplingValue = GatsThrottle.GetSamplingValueFor(featureToggleKey);
			// Both groups use this format, so Copernicus labels also show GatsThrottle's value for
			// the table name. Example: sampling value 0.25 with an override set gives the key,
			// then [0.25], then a newline and *OVERRIDE*.
			return string.Format("{0} [{1}]{2}", featureToggleKey, samplingValue, isOverrideSet ? "\n*OVERRIDE*" : string.Empty);
		}

		void BuildCopernicusThrottleCheats(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry(@" Throttles/Copernicus Throttles/000ClearOverrides", @"~Clear Overrides~", ClearCopernicusThrottleOverrides);
			// The text is computed once at build time with three decimals, e.g. 0.12345 shows as
			// 0.123.
			entrySet.AddInfoEntry(@" Throttles/Copernicus Throttles/001SamplingKey", string.Format("Sampling Key: {0}", SamplingKeyProvider.GetSamplingKey().ToString("F3")));
			entrySet.AddActionEntry(@" Throttles/Copernicus Throttles/002FullThrottle", @"Copernicus Full Throttle", FullThrottleCopernicus);
			CopernicusTables[] values = (CopernicusTables[])Enum.GetValues(typeof(CopernicusTables));

			foreach (CopernicusTables key in values)
			{
				string throttleKeyString = key.ToString();
				CopernicusTables localThrottleKey = key;

				var throttleEntry = entrySet.AddToggleEntry(@" Throttles/Copernicus Throttles/" + throttleKeyString,
					() => FormatThrottleLabel(localThrottleKey.ToString()),
					SamplingKeyProvider.GetSamplingKey() < OverridableThrottle.GetSamplingValueFor(localThrottleKey.ToString()), delegate (bool newEnabled)
					{
						ThrottleOverrider.SetOverride(throttleKeyString, newEnabled ? 1.0f : 0.0f);
					});

				throttleEntry.AlwaysRefreshLabel = true;
			}
		}

		void ClearCopernicusThrottleOverrides()
		{
			CopernicusTables[] values = (CopernicusTables[])Enum.GetValues(typeof(CopernicusTables));

			foreach (CopernicusTables key in values)
			{
				string throttleKeyString = key.ToString();
				ThrottleOverrider.ClearOverride(throttleKeyString);
			}
		}

		void FullThrottleCopernicus()
		{
			CopernicusTables[] values = (CopernicusTables[])Enum.GetValues(typeof(CopernicusTables));

			foreach (CopernicusTables key in values)
			{
				string throttleKeyString = key.ToString();
				// These overrides stay set until the clear entry removes them.
				ThrottleOverrider.SetOverride(throttleKeyString, 1.0f);
			}
		}
	}
}
