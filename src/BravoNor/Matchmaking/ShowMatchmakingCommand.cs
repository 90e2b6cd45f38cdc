/*
 * Command that prepares and opens the matchmaking screen. It writes the signed-in player's id and
 * display name onto GameConfig's player selection and sets a fixed PvP progression node. It then
 * sets the injected screen's matchmaking prefab, name and PvP presence, and overlays that screen
 * as a blocking screen.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Multiplayer.Identity;
using BravoNor.Identity;
using BravoNor.Progression;

namespace BravoNor.Matchmaking
{
    public class ShowMatchmakingCommand : HeroesCommand
    {
        public const string MATCHMAKING_PREFAB_PATH = "Prefabs/UI/Matchmaking";

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public AuthedIdentityProvider IdentityProvider { private get; set; }

		[Inject]
		public NimbleNexus NimbleNexus { private get; set; }

        public override void Execute()
        {
            // MatchmakingStartCommand later assigns GameConfig.PlayerSelectionData to PvpModel, so
            // these values reach the match request.
            GameConfig.PlayerSelectionData.PlayerId = IdentityProvider.GetIdentity();
			GameConfig.PlayerSelectionData.PlayerName = NimbleNexus.GetDisplayName ();
            GameConfig.ProgressionNode = new ProgressionNode("PvP_Progression", 112, "PVP_Node", 0, false);
            Screen.PrefabPaths.Add(MATCHMAKING_PREFAB_PATH);
            Screen.Name = "Matchmaking";
            Screen.ScreenConfig.Presence = Social.HeroesPresenceKey.GamePvp;
            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
