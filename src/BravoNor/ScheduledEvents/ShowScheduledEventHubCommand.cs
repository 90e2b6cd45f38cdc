/*
 * Opens the scheduled-event hub as an overlay for one event id. The command fills the injected
 * screen descriptor with the hub prefab path, a screen name, a top-HUD setup with interaction
 * disallowed and the chat, free-gems and quest markers hidden, and a context that carries the
 * event id. It then reports a UI behavior event and asks the screen loader to overlay the screen.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.ScheduledEvents;
using BravoNor.UI;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.ScheduledEvents
{
    public class ShowScheduledEventHubSignal : Signal<int>
    {
    }

    public class ShowScheduledEventHubCommand : Command
    {
        #region Data
        [Inject]
        public int EventId { private get; set; }
        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }
        #endregion
        #region Injects
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public IScheduledEventUIBehaviorEventReporter ScheduledEventUIBehaviorEventReporter { private get; set; }
        #endregion
        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/ScheduledEventHubScreen");
            Screen.Name = "ScheduledEventHub";
            Screen.ScreenConfig = new ScreenConfig()
            {
                HudConfig = new TopHudConfig()
                {
                    DisallowInteraction = true,
                    ShowChatIcon = false,
                    ShowFreeGemsButton = false,
                    ShowGemCount = true,
                    ShowQuestsMarker = false
                },
                Presence = Social.HeroesPresenceKey.Collection,
                UseFade = false
            };
            Screen.Context = new ScheduledEventHubScreenContext()
            {
                EventId = EventId
            };

            // The report is made before the overlay request, and because the overlay call is
            // asynchronous, the report does not wait for the screen to load.
            ScheduledEventUIBehaviorEventReporter.ReportEvent();
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
