/*
 * Runs for a screen request. It collects tutorial trigger components under the screen's root and,
 * only if some exist, increments the saved view count for that screen name and then shows at most
 * one tutorial. The four screens named in Execute only have their view count recorded. Triggers
 * are tried in ascending TriggerCount order, and the first one that TutorialManager accepts is run
 * and recorded.
 */
using BravoNor.Application;
using System.Collections.Generic;
using BravoNor.LocalDataStore;

namespace BravoNor.Tutorial
{
    public class TutorialTriggerCommand : HeroesCommand
    {
        [Inject] public TutorialManager TutorialManager { private get; set; }
        [Inject] public ScreenRequest ScreenRequest { private get; set; }
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject] public TutorialTriggerAdapterFactory TutorialTriggerAdapterFactory { private get; set; }

        public override void Execute()
        {
            var triggers = GetTutorialTriggers();

            // Screens without trigger components leave the view counts unchanged, so the counts
            // only cover screens that carry triggers.
            if (triggers.Count == 0) return;
            var screenName = ScreenRequest.Name;

            // The view is counted before the eligibility check, so the current visit counts: the
            // first visit stores 1, which meets a TriggerCount of 1.
            RecordScreenView(screenName);

            if (screenName == "LandingScreen" || screenName == "PlantProgression" 
                                              || screenName == "ZombieProgression" ||  screenName == "PackOpeningScreen") return;
            RunFirstEligibleTutorial(triggers, screenName);
        }

        private List<TutorialTrigger> GetTutorialTriggers()
        {
            // GetComponentsInChildren includes the root itself but, by default, skips inactive
            // children.
            var triggerComponents = ScreenRequest.RootGameObject.GetComponentsInChildren<TutorialTriggerComponent>();
            return TutorialTriggerAdapterFactory.GetAdpaterList(triggerComponents);
        }

        private void RecordScreenView(string screenName)
        {
            var screenNames = LocalDataProvider.GetLocalData().ScreenViews;
            int viewCount;
            screenNames.TryGetValue(screenName, out viewCount);
            // A missing key leaves viewCount at 0, so the first visit stores 1 and the third
            // stores 3.
            screenNames[screenName] = viewCount + 1;
            LocalDataProvider.PersistLocalData();
        }

        private void RunFirstEligibleTutorial(List<TutorialTrigger> triggers, string screenName)
        {
            // Counts 3, 1, 2 are tried as 1, 2, 3; List.Sort is not stable, so triggers with equal
            // counts can come in any order.
            triggers.Sort((lhs, rhs) => lhs.GetTriggerCount().CompareTo(rhs.GetTriggerCount()));
            for (var i = 0; i < triggers.Count; i++)
            {
                var trigger = triggers[i];
                if (!TutorialManager.ShouldTrigger(trigger, screenName)) continue;

                TutorialManager.RunAndRecordTutorial(new TutorialRequest { TutorialTrigger = trigger, BaseScreenName = screenName });
                // Stops after the first tutorial, so a screen view starts at most one tutorial.
                break;
            }
        }

    }
}
