/*
 * Records that the first comic has started, tags the user, and saves. It then either skips
 * straight to the post-splash screen, when the remote flag "TurnOffNarratives_Prologue" is true,
 * or loads the prologue narrative screen, which dispatches the same signal when the narrative
 * finishes.
 */
namespace BravoNor.SplashScreen
{
    using BravoNor.Application;
    using BravoNor.Common;
    using BravoNor.CopernicusEvents;
    using BravoNor.Engine.Data;
    using BravoNor.HeroReward;
    using BravoNor.Identity;
    using BravoNor.Progression;

    public class ShowPrologueNarrativeSignal : global::strange.extensions.signal.impl.Signal { }

    public class ShowPrologueNarrativeCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public NarrativeLoadableScreen Screen { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public ShowWhateverIsAfterTheSplashScreenSignal ShowWhateverIsAfterTheSplashScreenSignal { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        public override void Execute()
        {
            // Progress is recorded before the disabled check, so it is saved whether or not the
            // narrative is shown.
            RecordUserProgress();

            if (NarrativesDisabled())
            {
                ShowWhateverIsAfterTheSplashScreenSignal.Dispatch();
                return;
            }

            LoadNarrativeScreen();
        }

        private void RecordUserProgress()
        {
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicStart);

            // SplashScreenViewMediator treats a MostRecentAction value above 0 as "prologue seen",
            // so tagging 1 here makes the next launch show the play button instead of the
            // prologue.
            UserService.Tag(UserTag.MostRecentAction, 1);

            UserService.Save();
        }

        private bool NarrativesDisabled()
        {
            // The default of false means the narrative is shown when the property has no value.
            return GatsClient.GetBooleanProperty("TurnOffNarratives_Prologue", false);
        }

        private void LoadNarrativeScreen()
        {
            Screen.Name = "PrologueNarrative";
            Screen.EnableTouchScript = true;
            Screen.PrefabPaths.Add("Prefabs/FTUE/Prologue");
            // AddOnce lets the completion dispatch the next-screen signal a single time, even if
            // OnNarrativeComplete fires again.
            Screen.OnNarrativeComplete.AddOnce(ShowWhateverIsAfterTheSplashScreenSignal.Dispatch);

            ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
        }
    }
}
