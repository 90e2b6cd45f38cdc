/*
 * Decides what follows the reward presentations. In FTUE progression, when the player either lacks
 * landing screen access or has no next battle, the game-over flow ends with one of three actions.
 * Deckbuilder tutorial steps lead to the deckbuilder FTUE, an available next battle leads to that
 * battle, and otherwise the flow returns to the HQ. In every other case, including FTUE with both
 * landing access and a next battle, it dispatches the quest roll-up signal.
 */
using BravoNor.Application;
using BravoNor.Progression;
using BravoNor.Quests;

namespace BravoNor.GameOver
{
    public class ShowPostGameFinalScreenCommand : HeroesCommand
    {
        [Inject] public ProgressionUtility ProgressionUtility { private get; set; }
        [Inject] public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }
        [Inject] public DoGameOverQuestRollupFlowSignal DoGameOverQuestRollupFlowSignal { private get; set; }

        public override void Execute()
        {
            if (ProgressionUtility.InFtueProgression() &&
                (!ProgressionUtility.HasAccessToLandingScreen() || !ProgressionUtility.HasNextBattleInCurrentProgression()))
            {
                PlantFtueProgress ftueProgress = ProgressionUtility.GetPlantFtueProgress();
                if (IsDeckbuilderTutorialStep(ftueProgress))
                {
                    GameOverFlowCoordinator.FinishGameOverFlow(GameOverFlowFinalAction.ShowDeckBuilderFtue);
                }
                else if(ProgressionUtility.HasNextBattleInCurrentProgression())
                {
                    GameOverFlowCoordinator.FinishGameOverFlow(GameOverFlowFinalAction.NextBattle);
                }
                else
                {
                    //just in case we didn't go through an FTUE deck unlock to get to the landing screen - return to the HQ
                    GameOverFlowCoordinator.FinishGameOverFlow(GameOverFlowFinalAction.ReturnToHq);
                }
            }
            else
            {
                //we've had our GGE, now go do the rewards screen roll-up of the map
                DoGameOverQuestRollupFlowSignal.Dispatch();
            }
        }

        /// <summary>
        /// Only these three plant FTUE tutorial steps count as deckbuilder steps.
        /// </summary>
        private bool IsDeckbuilderTutorialStep(PlantFtueProgress progress)
        {
            return
                progress == PlantFtueProgress.InDeckbuilderTutorial1 ||
                progress == PlantFtueProgress.InDeckbuilderTutorial2 ||
                progress == PlantFtueProgress.InDeckbuilderTutorial3;
        }
    }
}
