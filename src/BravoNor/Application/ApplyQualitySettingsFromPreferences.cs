/*
 * Applies frame-pacing settings based on the BatterySaverMode player preference, which is read
 * with a default of false.
 */
using UnityEngine;
using strange.extensions.command.impl;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class ApplyQualitySettingsFromPreferences : Command
	{
		const int VSYNC_BATTERY_SAVER_OFF = 0;
		const int FPS_BATTERY_SAVER_OFF = 30;
		/// <summary>
		/// Both modes use the same numbers, so either path yields vSyncCount 0 and targetFrameRate
		/// 30.
		/// </summary>
		const int VSYNC_BATTERY_SAVER_ON = 0;
		const int FPS_BATTERY_SAVER_ON = 30;

		public ApplyQualitySettingsFromPreferences() {}

		[Inject]
		public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

		public override void Execute()
		{
			int vsyncValue = GetPreferredVsyncValue();
			int fpsValue = GetPreferredFpsValue();
			// With vSyncCount at 0 Unity does not sync to the display refresh, so targetFrameRate
			// governs frame pacing.
			QualitySettings.vSyncCount = vsyncValue;
			UnityEngine.Application.targetFrameRate = fpsValue;
		}

		private int GetPreferredVsyncValue()
		{
			return PlayerPrefsProvider.GetBool("BatterySaverMode", false) ? VSYNC_BATTERY_SAVER_ON : VSYNC_BATTERY_SAVER_OFF;
		}

		private int GetPreferredFpsValue()
		{
			return PlayerPrefsProvider.GetBool("BatterySaverMode", false) ? FPS_BATTERY_SAVER_ON : FPS_BATTERY_SAVER_OFF;
		}
	}
}
