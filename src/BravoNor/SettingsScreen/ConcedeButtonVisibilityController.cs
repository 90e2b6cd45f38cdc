/*
 * Decides whether the concede button may be used. Outside a game in progress the answer is always
 * false. Inside one, a PvP match additionally requires the opponent to be connected, so a PvP game
 * with a disconnected opponent returns false while a non-PvP game returns true.
 */
using BravoNor.Multiplayer.Networking;
using BravoNor.Game;
using BravoNor.Engine;

namespace BravoNor.SettingsScreen
{
    public class ConcedeButtonVisibilityController
    {
        #region Injections
        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }
        #endregion

        public bool CanCurrentlyConcede()
        {
            if(GameConfig.IsGameInProgress && MatchType.IsPvp()) {
                return this.PvpModel.OpponentConnectivity == Connectivity.Connected;
            }
            return GameConfig.IsGameInProgress;
        }
    }
}
