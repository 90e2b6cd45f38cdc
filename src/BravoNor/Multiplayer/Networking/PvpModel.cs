using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The state of the current PvP session: the mode and opponent chosen, the match ticket, both
    /// sides' selections and their connection state.
    /// </summary>
    public class PvpModel
    {
        public PvpMode Mode { get; set; }
        public string OpponentPlayerId { get; set; }
        public bool IsCurrentlyMatchmaking { get; set; }

        public string MatchmakingTicket { get; set; }
        public PlayerSelectionData PlayerSelectionData { get; set; }
        public PlayerSelectionData OpponentSelectionData { get; set; }
        public int OpponentRank { get; set; }
        public Connectivity PlayerConnectivity { get; set; }
        public Connectivity OpponentConnectivity { get; set; }

        /// <summary>
        /// Clears what belongs to one match. The mode and the chosen opponent stay, since they are
        /// picked before matchmaking starts.
        /// </summary>
        public void ResetPlayerData()
        {
            MatchmakingTicket = null;
            PlayerSelectionData = null;
            OpponentSelectionData = null;
            OpponentRank = 0;
            PlayerConnectivity = Connectivity.Connected;
            OpponentConnectivity = Connectivity.Connected;
        }

        public bool IsOpponentTracked()
        {
            return OpponentSelectionData != null && OpponentSelectionData.IsTracked;
        }
    }
}
