/*
 * Tags and saves that the Zombie HQ unlock narrative was seen. When the remote property disables
 * narratives, it dispatches ShowZombieHeadQuartersSignal at once. Otherwise it shows the narrative
 * screen and dispatches that signal when the narrative completes.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.Social;
using BravoNor.HeroReward;
using BravoNor.UI;

namespace BravoNor.HeadQuarters
{
    // This command is run when we are about to unlock Zombie HQ and we show the narrative that appears above the screen
    public class ShowZombieHqUnlockNarrativeCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public NarrativeLoadableScreen Screen { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public ShowZombieHeadQuartersSignal ShowZombieHeadQuartersSignal { private get; set; }

        public override void Execute()
        {
            UserService.Tag(UserTag.ZombieHqUnlockNarrativeSeen, 1);
            UserService.Save();

            if (NarrativesDisabled())
            {
                ShowZombieHeadQuartersSignal.Dispatch();
                return;
            }
            ShowNarrative();
        }

        private void ShowNarrative()
        {
            Screen.PrefabPaths.Add("Prefabs/FTUE/Interstitial_03");
            // ShowZombieHeadQuartersCommand checks for this exact name on the top screen to choose
            // ReplaceScreenAsync over ReplaceScreenAndMaintainAsync. Renaming it changes how
            // Zombie HQ replaces the narrative.
            Screen.Name = "ZombieHqUnlockNarrative";
            Screen.EnableTouchScript = true;
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.HiddenConfig,
                Presence = HeroesPresenceKey.Busy
            };
            Screen.OnNarrativeComplete.AddOnce(ShowZombieHeadQuartersSignal.Dispatch);

            ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
        }

        private bool NarrativesDisabled()
        {
            // With the default of false, the narrative shows unless the property is true.
            return GatsClient.GetBooleanProperty("TurnOffNarratives_ZombieHQ", false);
        }
    }
}
