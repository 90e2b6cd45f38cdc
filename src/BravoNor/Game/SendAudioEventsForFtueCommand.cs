/*
 * Timed command that sends player-selection sound events, but only while the player is in the
 * first-time progression. The events are built from the player and opponent hero ids, the current
 * node's id, the player's faction and the node's plants board name.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Progression;

namespace BravoNor.Game
{
    public class SendAudioEventsForFtueCommand : TimedCommand
    {
        [Inject]
        public PlayerSelectionSoundEffectSender PlayerSelectionSoundSender { private get; set; }

        [Inject]
        public CurrentNodeConfigGrabber Graboid { private get; set; }

        [Inject]
        public GameConfigUtils GameConfigUtils { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        protected override void OnExecute()
        {
            bool inFtueProgression = ProgressionUtility.InFtueProgression();
            if (!inFtueProgression)
            {
                return;
            }
            
            SendAudioEvents();
        }

        private void SendAudioEvents()
        {
            // Requires a current node config that has a BoardConfig; both are dereferenced without
            // checks.
            var nodeConfig = Graboid.GrabCurrentConfig();
            string playerHeroId = GameConfigUtils.GetPlayerHeroId();
            string bossHeroId = GameConfigUtils.GetOpponentHeroId();
            FactionType playerFaction = GameConfig.PlayerSelectionData.Faction;
            string plantsBoardName = nodeConfig.BoardConfig.PlantsBoardName;
            PlayerSelectionSoundSender.SendPlayerSelectionSoundEvents(playerHeroId, bossHeroId, nodeConfig.Id, playerFaction, plantsBoardName);
        }
    }
}
