/*
 * Answers hero id and concede questions by combining GameConfig, the current node config,
 * progression state and the match type. Hero ids prefer the selection data and fall back to the
 * current node's player or opponent config. CanConcede allows PvP games in progress, blocks the
 * plant and zombie FTUE cases, and otherwise allows conceding only while a game is in progress.
 */
using BravoNor.Core.Data;
using BravoNor.Progression;

namespace BravoNor.Game
{
    public class GameConfigUtils
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        
        [Inject]
        public CurrentNodeConfigGrabber CurrentNodeConfigGrabber { private get; set; }
        
        [Inject] 
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject] 
        public MatchType MatchType { private get; set; }
        
        public virtual string GetPlayerHeroId()
        {
            var levelData = GameConfig.PlayerSelectionData;
            // The ?. means a missing current node config leaves configData null instead of
            // throwing.
            var configData = CurrentNodeConfigGrabber.GrabCurrentConfig()?.PlayerConfig;
            return FindHeroId(levelData, configData);
        }
        
        public virtual string GetOpponentHeroId()
        {
            var levelData = GameConfig.OpponentSelectionData;
            var configData = CurrentNodeConfigGrabber.GrabCurrentConfig()?.OpponentConfig;
            return FindHeroId(levelData, configData);
        }

        private string FindHeroId(BravoNor.Engine.Dtos.PlayerSelectionData selectionData, PlayerConfig configData)
        {
            // An empty selection hero id falls back to the node config's hero. If configData is
            // null too, the result is null. A non-empty selection id always wins over the node's
            // id.
            var heroIdConfigData = selectionData.HeroId;
            if (string.IsNullOrEmpty(heroIdConfigData)) heroIdConfigData = configData?.HeroId;
            return heroIdConfigData;
        }

        public bool CanConcede()
        {
            // The PvP check comes first, so a PvP game in progress can concede even if progression
            // reports an FTUE. A PvP match not in progress fails this check, passes through, and
            // ends up returning false.
            if (IsPlayingPvp()) return true;
            
            if (IsPlayingPlantFtue()) return false;
            if (IsPlayingZombieFtue()) return false;

            return GameConfig.IsGameInProgress;
        }

        private bool IsPlayingPvp()
        {
            return GameConfig.IsGameInProgress && MatchType.IsPvp();
        }

        private bool IsPlayingPlantFtue()
        {
            return ProgressionUtility.InFtueProgression();
        }

        private bool IsPlayingZombieFtue()
        {
            // Zombie FTUE progression only blocks conceding when the local player chose zombies. A
            // plant player keeps the in-progress rule.
            bool playerHasFtueProgression = ProgressionUtility.InZombieFtue();
            bool playerIsZombie = GameConfig.LocalPlayerChoseZombies();
            return playerHasFtueProgression && playerIsZombie;
        }
    }
}
