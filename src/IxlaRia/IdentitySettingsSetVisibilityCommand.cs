/*
 * Declares the signal for identity settings visibility and a command that opens the settings
 * screen on a Show action. It ignores Hide and Toggle.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	public class IdentitySettingsSetVisibilitySignal : Signal<SocialViewVisibilityParams>{};
	
	public class IdentitySettingsSetVisibilityCommand : Command
	{
		[Inject]
		public IdentitySettingsController SettingsController { private get; set; }

		[Inject]
		public IxlaRiaTelemetryModel IxlaRiaTelemetryModel { private get; set; }

		[Inject]
		public SocialViewVisibilityParams Params { private get;  set; }

		public override void Execute ()
		{
			switch (Params.Action)
			{
				case SocialViewLayerAction.Hide:
				{
					break;
				}
				case SocialViewLayerAction.Show:
				{
					// Telemetry is tagged before the screen opens. A non-empty override wins;
					// otherwise the feature is recorded as account settings.
					IxlaRiaTelemetryModel.CurrentSocialFeature = Params.TelemetryOverride != TelemetrySocialFeature.EMPTY_STRING
						? Params.TelemetryOverride
						: TelemetrySocialFeature.ACCOUNT_SETTINGS;
					SettingsController.ShowIdentitySettingsScreen();
					break;
				}
				case SocialViewLayerAction.Toggle:
				{
					break;
				}
			}
		}
	}
}
