/*
 * Opens the quest screen as an overlay. It first signals that pending quests should be turned in,
 * then fills the injected screen description with a prefab path, name, HUD settings and a
 * visibility callback, and passes it to the screen loader. When the screen reports it is visible,
 * the command dispatches its own signal so other code can react.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.Quests
{
    public class ShowQuestScreenCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public HeroesQuestSettings HeroesQuestSettings { private get; set; }
        [Inject]
        public QuestScreenIsVisibleSignal QuestScreenIsVisibleSignal { private get; set; }
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }
        [Inject]
        public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }

        public override void Execute()
        {
            TurnInPendingQuestsSignal.Dispatch();

            // When quests are disabled in settings, the placeholder screen is used instead. For
            // example, the prefab path becomes Prefabs/UI/ComingSoon.
            string screenName = HeroesQuestSettings.IsQuestsEnabled() ? "QuestScreen" : "ComingSoon";
            string prefabPath = "Prefabs/UI/" + screenName;
            Screen.PrefabPaths.Add(prefabPath);
            Screen.Name = screenName;
            // A new signal is created rather than reused, so HandleOnVisible is its only listener.
            Screen.OnVisibleSignal = new global::strange.extensions.signal.impl.Signal();
            Screen.OnVisibleSignal.AddListener(HandleOnVisible);
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = new TopHudConfig
                {
                    ShowChatIcon = false,
                    ShowGemCount = true,
                    DisallowInteraction = true
                },
                UseFade = true
            };
            ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void HandleOnVisible()
        {
            QuestScreenIsVisibleSignal.Dispatch();
        }
    }
}
