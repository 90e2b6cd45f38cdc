/*
 * Sets up dynamic difficulty for the opponent unless the current node config disables it. The
 * user's PveElo tag value picks a difficulty config from DynamicDifficultyDataService. That config
 * is stored in DynamicDifficultyConfigMap under the opponent's player id, not the user's. If the
 * user is not loaded, nothing is stored.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;

namespace BravoNor.Game
{
    public class InitializeDynamicDifficultyCommand : TimedCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public DynamicDifficultyDataService DynamicDifficultyDataService { private get; set; }

        [Inject]
        public DynamicDifficultyConfigMap DynamicDifficultyConfigMap { private get; set; }

        protected override void OnExecute()
        {
            var nodeConfig = Graboid.GrabCurrentConfig();
            // Graboid supplies the current node config; when its disable flag is set, no
            // difficulty config is written at all.
            if (!nodeConfig.DisableDynamicDifficulty)
            {
                SetupDynamicDifficulty(GameConfig.OpponentSelectionData);
            }
        }

        private void SetupDynamicDifficulty(PlayerSelectionData opponentData)
        {
            if (UserService.IsUserLoaded())
            {
                var level = UserService.GetTagValue(UserTag.PveElo);
                var difficultyConfig = DynamicDifficultyDataService.GetDifficultyConfig(level);
                DynamicDifficultyConfigMap.SetConfigForPlayer(opponentData.PlayerId, difficultyConfig);
            }
        }
    }
}
