/*
 * Prepares the game config for the next battle and starts it. In FTUE progression it switches the
 * match type to FTUE PvE and lets ProgressionUtility fill the config. Otherwise it sets
 * ProgressionNode to the current node of the player's chosen faction. Both paths then set the
 * player id and disable the local AI strategy. Finally they dispatch either ShowGameSignal (FTUE)
 * or PlayPveBattleAgainSignal.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.PVE;

namespace BravoNor.GameOver
{
    public class PlayNextBattleCommand : HeroesCommand
    {
        [Inject] public GameConfig GameConfig { private get; set; }
        [Inject] public ShowGameSignal ShowGameSignal { private get; set; }
        [Inject] public PlayPveBattleAgainSignal PlayPveBattleAgainSignal { private get; set; }
        [Inject] public ProgressionUtility ProgressionUtility { private get; set; }
        [Inject] public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            if(ProgressionUtility.InFtueProgression())
            {
                MatchType.SetToPveMatch(PveMode.FTUE);
                ProgressionUtility.SetGameConfigWithFtueProgression();
            }
            else
            {
                // Any faction other than Plants takes the zombie progression's current node.
                ProgressionNode nextBattle = GameConfig.PlayerSelectionData.Faction == Engine.FactionType.Plants ?
                    ProgressionUtility.GetCurrentPlantProgressionNode() : ProgressionUtility.GetCurrentZombieProgressionNode();
                GameConfig.ProgressionNode = nextBattle;
            }

            GameConfig.PlayerSelectionData.PlayerId = "10";
            GameConfig.LocalPlayerAIStrategy = PvpAIStrategy.Disabled;
            TransitionToNextBattle();
        }

        private void TransitionToNextBattle()
        {
            // The FTUE check is made again here, so the signal chosen follows the same split as
            // the config set-up as long as the answer has not changed in between.
            if (ProgressionUtility.InFtueProgression())
            {
                ShowGameSignal.Dispatch();
            }
            else
            {
                PlayPveBattleAgainSignal.Dispatch();
            }
        }
    }
}
