/*
 * Sends one in-game ping. It attaches four extra stats to the injected Pinger, then calls Ping.
 * The stats are the matchmaking ticket as MatchID, the injected round count, the tracker's session
 * id, and the InGame event name.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
namespace BravoNor.PVP
{
    public class InPvpGamePingCommand : HeroesCommand
    {
        [Inject]
        public Pinger PingTracker { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public int Rounds { private get; set; }
		[Inject]
		public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }

        public override void Execute()
        {
            PingTracker.AdditionalStats("MatchID", PvpModel.MatchmakingTicket);
            PingTracker.AdditionalStats("NumberOfRounds", Rounds);
			PingTracker.AdditionalStats("PvPSessionID", PvPMatchProgressTracker.SessionGuid);
			PingTracker.AdditionalStats("Event", PvPMatchProgressMetricsEvent.InGame.ToString());
            PingTracker.Ping();
        }
    }
}
