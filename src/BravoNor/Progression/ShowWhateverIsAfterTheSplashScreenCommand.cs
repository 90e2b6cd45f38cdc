/*
 * Decides what to show once the splash screen ends. It first sets a fixed player id and records
 * the first-comic-close funnel event. If the user tag says the prologue hasn't been viewed, it
 * shows the prologue narrative. Otherwise the plant FTUE progress picks the screen: an FTUE PvE
 * battle for the node stages, the deck editor tutorial for the deckbuilder stages, or the landing
 * screen when done.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LandingScreen;
using BravoNor.PVE;
using BravoNor.SplashScreen;

namespace BravoNor.Progression
{
    public class ShowWhateverIsAfterTheSplashScreenCommand : HeroesCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }
        
        [Inject]
        public LoadAssetsAndShowLandingScreenSignal ShowLandingScreenSignal { private get; set; }
        
        [Inject]
        public ShowGameSignal ShowGameSignal { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public ShowDeckEditorFtueSignal ShowDeckEditorFtueSignal { private get; set; }

        [Inject]
        public ShowPrologueNarrativeSignal ShowPrologueNarrativeSignal { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            GameConfig.PlayerSelectionData.PlayerId = "10";
            // This event is recorded on every run, including runs that end by showing the
            // prologue.
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicClose);

            var viewedPrologueNarrativeSequence = UserService.GetTagValue(UserTag.ViewedPrologueNarrativeSequence);
            // A tag value of 0 means not viewed; the prologue path returns before any FTUE routing
            // happens.
            if (viewedPrologueNarrativeSequence == 0)
            {
                ShowPrologueNarrativeSignal.Dispatch();
                return;
            }
            
            switch (ProgressionUtility.GetPlantFtueProgress())
            {
                case PlantFtueProgress.InNode1:
                case PlantFtueProgress.InNode2:
                case PlantFtueProgress.InNode3:
                    // The match type and game config are set before ShowGameSignal so the game
                    // starts as the current FTUE node.
                    MatchType.SetToPveMatch(PveMode.FTUE);
                    ProgressionUtility.SetGameConfigWithFtueProgression();
                    ShowGameSignal.Dispatch();
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial1:
                case PlantFtueProgress.InDeckbuilderTutorial2:
                case PlantFtueProgress.InDeckbuilderTutorial3:
                    // The progress is read again here and passed on, so the editor knows which
                    // tutorial stage to run.
                    ShowDeckEditorFtueSignal.Dispatch(ProgressionUtility.GetPlantFtueProgress());
                    break;
                case PlantFtueProgress.Done:
                    ShowLandingScreenSignal.Dispatch();
                    break;
                default:
                    // Any progress value not listed above throws.
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
