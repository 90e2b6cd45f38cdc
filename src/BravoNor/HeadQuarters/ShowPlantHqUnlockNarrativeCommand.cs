/*
 * Plays the Plant HQ unlock narrative. An already unlocked Plant HQ goes straight to the landing
 * screen. Otherwise progress is recorded, and either the narrative screen is shown or, when a
 * remote property turns narratives off, the landing screen loads at once. Both routes end in
 * HandleNarrativeComplete, which logs the comic close and releases the retained command.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LandingScreen;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.Social;
using BravoNor.HeroReward;
using BravoNor.UI;

namespace BravoNor.HeadQuarters
{
    // This command is run when we are about to unlock Plant HQ and we show the narrative that appears above the screen
    public class ShowPlantHqUnlockNarrativeCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public ShowLandingScreenSignal ShowLandingScreenSignal { private get; set; }

        [Inject]
        public LoadAssetsAndShowLandingScreenSignal LoadAssetsAndShowLandingScreenSignal { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public NarrativeLoadableScreen Screen { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            // This early return happens before Retain, so no Release is needed on this path.
            if (FeatureUnlockUtils.IsPlantHqUnlocked())
            {
                ShowLandingScreenSignal.Dispatch();
                return;
            }
            // Retain keeps the command until HandleNarrativeComplete calls Release, which may
            // happen only after the narrative screen finishes.
            Retain();
            RecordUserProgress();

            if (NarrativesDisabled())
            {
                HandleNarrativeComplete();
                return;
            }
            LoadNarrativeScreen();
        }

        private void RecordUserProgress()
        {
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.ThirdComicStart);
            // The seen tag is saved before the narrative plays, so it is recorded even when the
            // remote switch skips the narrative.
            UserService.Tag(UserTag.PlantHqUnlockNarrativeSeen, 1);
            UserService.Save();
        }

        private bool NarrativesDisabled()
        {
            // With the default of false, narratives play unless the property is set true.
            return GatsClient.GetBooleanProperty("TurnOffNarratives_PlantHQ", false);
        }

        private void LoadNarrativeScreen()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/HeroNarratives/CalltoAction");
            Screen.Name = "PlantHqUnlockNarrative";
            Screen.EnableTouchScript = true;
            // AddOnce registers the completion handler for a single dispatch.
            Screen.OnNarrativeComplete.AddOnce(HandleNarrativeComplete);
            Screen.ScreenConfig.Presence = HeroesPresenceKey.Busy;
            Screen.ScreenConfig.HudConfig = TopHudConfig.HiddenConfig;
            ScreenLoader.PopAllAndShow(Screen);
        }

        private void HandleNarrativeComplete()
        {
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.ThirdComicClose);
            LoadAssetsAndShowLandingScreenSignal.Dispatch();
            Release();
        }
    }
}
