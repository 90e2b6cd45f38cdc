/*
 * Opens the end-of-game quest rollup screen. The command fills a fresh context's presentation list
 * from the game-over progress model, then from unseen quests not in that model. It attaches the
 * context to the injected screen request and replaces the current screen with the rollup prefab
 * under a restricted top HUD.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.GameOver;
using BravoNor.Social;
using BravoNor.UI;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    public class ShowQuestRollupScreenCommand : Command
    {
        [Inject]
        public PrefabListLoadableScreenWithContext ScreenRequest { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public GameOverQuestRollupPresentationGenerator GameOverQuestRollupPresentationGenerator { private get; set; }
        
        public override void Execute()
        {
            QuestRollupScreenContext context = new QuestRollupScreenContext();

            // Both generators append to the same list, so game-over model entries come first and
            // unseen quests follow them.
            GameOverQuestRollupPresentationGenerator.GeneratePresentationsFromGameOverProgressModel(context.Presentations);
            GameOverQuestRollupPresentationGenerator.GeneratePresentationsFromUnseenQuestsThatAreNotInProgressModel(context.Presentations);
            
            ScreenRequest.Context = context;
            ScreenRequest.PrefabPaths.Add("Prefabs/UI/QuestRollupScreen");
            ScreenRequest.Name = "QuestRollupScreen";
            // The HUD blocks interaction and shows only the gem count and collection icon; the
            // settings button, chat icon and quests marker are hidden.
            ScreenRequest.ScreenConfig = new ScreenConfig
            {
                HudConfig = new TopHudConfig
                {
                    DisallowInteraction = true,
                    ShowSettingsButton = false,
                    ShowChatIcon = false,
                    ShowGemCount = true,
                    ShowQuestsMarker = false,
                    ShowCollectionIcon = true
                },
                UseFade = true, 
                Presence = HeroesPresenceKey.EndOfGameRewardFlow
            };
            ScreenLoader.ReplaceScreenAsync(ScreenRequest);
        }
    }
}
