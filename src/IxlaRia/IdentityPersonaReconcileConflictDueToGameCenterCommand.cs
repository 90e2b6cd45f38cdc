/*
 * Sets the current social telemetry feature to Game Center login and clears the soft-restart flag
 * in config; it does nothing else.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class IdentityPersonaReconcileConflictDueToGameCenterCommand : Command
	{
		[Inject]
		public IxlaRiaTelemetryModel IxlaRiaTelemetryModel
		{
			private get;
			set;
		}
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig
		{
			private get;
			set;
		}
		public override void Execute()
		{
			this.IxlaRiaTelemetryModel.CurrentSocialFeature = TelemetrySocialFeature.GAME_CENTER_LOGIN;
			this.IxlaRiaConfig.IsAppSoftRestarting = false;
		}
	}
}
