/*
 * Handles a dismissed matchmaking request: it logs the call, clears the PvP model's matchmaking
 * flag, sends a cancel progress event, stops gameplay matchmaking tracking, and then asks the
 * matchmaking client to cancel.
 */
using Channels = BravoNor.Engine.LogChannels;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine;

namespace BravoNor.Matchmaking
{
	public class MatchMakingDismissedCommand : HeroesCommand
	{
		/// <summary>
		/// Each dependency has a public setter so it can be injected and a private getter so only
		/// this command reads it; all must be set before Execute runs.
		/// </summary>
		[Inject]
		public IMatchmakingClient MatchmakingClient { private get; set; }

		[Inject]
		public CopernicusGameplayMatchmakingTracker CopernicusGameplayMatchmakingTracker { private get; set; }

        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }

		[Inject]
		public PvpModel PvpModel { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Clears the matchmaking flag and records the cancel before telling the client to stop.
        /// </summary>
        public override void Execute()
		{
            ChannelLogger.LogDebug(LogChannels.PVP, "MatchMakingDismissedCommand.Execute");

			PvpModel.IsCurrentlyMatchmaking = false;
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.MatchMakingCancel);
			CopernicusGameplayMatchmakingTracker.CancelTracking();
			MatchmakingClient.CancelMatchmaking();
		}
	}
}
