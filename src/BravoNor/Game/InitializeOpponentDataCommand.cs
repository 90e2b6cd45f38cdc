/*
 * Fills GameConfig's opponent selection data before the game starts. PvP matches copy it from the
 * PvP model and sanitize the opponent name. Other matches build AI data from the current node's
 * opponent config.
 */
namespace BravoNor.Game {

	using BravoNor.Application;
	using BravoNor.Multiplayer.Networking;
	using strange.extensions.injector.api;
	using BravoNor.Engine.Dtos;
	using BravoNor.Common;

	public class InitializeOpponentDataCommand : HeroesCommand {

		[Inject]
		public MatchType MatchType { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public PvpModel PvpModel { private get; set; }

		[Inject]
		public CurrentNodeConfigGrabber CurrentNodeGraboid { private get; set; }

		[Inject]
		public PlayerNameSanitizer PlayerNameSanitizer { private get; set; }

		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }

		public override void Execute() {

			if (MatchType.IsPvp()) {
				GameConfig.OpponentSelectionData = PvpModel.OpponentSelectionData;
				PlayerNameSanitizer.SanitizeOpponentName();
			} else {
				GameConfig.OpponentSelectionData = CreateAiSelectionData();
			}
		}

		private PlayerSelectionData CreateAiSelectionData() {
			// The faction and hero come from the node, so AI opponents differ only by node.
			var node = CurrentNodeGraboid.GrabCurrentConfig();
			return new PlayerSelectionData {
				Faction = node.OpponentConfig.Parameters.Faction,
				HeroId = node.OpponentConfig.HeroId,
				HeroLevel = GetAiHeroLevel(),
				PlayerId = "AI_PLAYER_ID"
			};
		}

		private int GetAiHeroLevel() {
			// The level depends only on the HeroLevels toggle: 5 when it is enabled, -1 otherwise.
			if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels)) {
				return 5;
			}
			return -1;
		}
	}
}
