/*
 * Maps a PvP game context on top of the base mapping. It wires the ping, inactivity and
 * inactive-game-end commands, and binds the PvP init and cheater-metrics types. Services come from
 * PvPGameServiceBinder. The start-game command list is wrapped with state machine setup before it
 * and a start-record command after it.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.PVP;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
	public class PvPGameContextMapper : GameContextMapper
	{
		public PvPGameContextMapper(MVCSContext context)
				: base(context)
		{
		}
		
		protected override void MapCommandBindings(ICommandBinder commandBinder)
		{
			base.MapCommandBindings(commandBinder);
			// Turn-count metric signals also trigger an in-game ping, and regaining app focus runs
			// the inactivity check.
			commandBinder.Bind<RecordTurnCountForMetricsSignal>()
				.To<InPvpGamePingCommand>();
			commandBinder.Bind<AppGainedFocusSignal>()
				.To<PvPGameInactivityCommand>();
			commandBinder.Bind<EndGameDueToInactivitySignal>()
				.To<EndInactiveGameCommand>();
		}

		protected override void MapInjectionBindings(IInjectionBinder injectionBinder)
		{
			base.MapInjectionBindings(injectionBinder);
			injectionBinder.Bind<InactiveTimeThresholdDecider>().To<InactiveTimeThresholdDecider>();
			injectionBinder.Bind<PvpGameInitializer>().To<PvpGameInitializer>();
			injectionBinder.Bind<Multiplayer.Networking.PvpCheaterMetrics>().To<CopernicusPvpCheaterMetrics>();
		}

		protected override void BindServices(IInjectionBinder injectionBinder)
		{
			PvPGameServiceBinder.AddBindings(injectionBinder);
		}

		protected override void BindStartGameCommands(strange.framework.api.IBinding binding)
		{
			// Added before the base commands, so the PvP state machine setup comes first in this
			// binding's command list.
			binding.To<SetupPvpStateMachineCommand>();

			base.BindStartGameCommands(binding);

			binding.To<RecordGameStartForCopernicusCommand>();
		}
	}
}
