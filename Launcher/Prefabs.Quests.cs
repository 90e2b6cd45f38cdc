using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Quests;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The quests' prefabs: the quest screen with its panel slots and its featured offer, the quest
    // panel and its config,
    // and the game over flow's quest rollup screen.
    public static partial class Prefabs
    {
        // The quest screen's panel slots: one for each active quest (the first scene's quest
        // settings, HeroesQuestSettingsComponent.MaxActiveQuests) and one for the next quest's timer.
        private const int QuestScreenPanelSlots = 3;

        // The rollup's panel holders: one for each active quest.
        private const int QuestRollupPanelHolders = 2;

        static partial void DeclareQuests()
        {
            // The quest screen: its view, with the slots the quest panels are put in.
            EngineLoop.PrefabContents["Prefabs/UI/QuestScreen"] = prefab =>
            {
                var screen = prefab.AddComponent<QuestScreenView>();
                screen.PanelViews = new List<QuestPanelQuestScreenController>();
                for (int slot = 0; slot < QuestScreenPanelSlots; slot++)
                    screen.PanelViews.Add(UiPart<QuestPanelQuestScreenController>(prefab, "PanelSlot" + slot));
            };
            // The featured offer that the quest screen's sku button overlays: its view, whose collapse
            // button closes it.
            EngineLoop.PrefabContents["Prefabs/UI/QuestFeaturedSkuScreen"] = prefab => prefab.AddComponent<QuestFeaturedSkuScreenView>();
            // The quest panel (QuestPanelFactory, the rollup): its view, with the animator and the
            // listener of the animator's states it looks up beside it, and the path of its animator
            // controller (not shipped: it loads as nothing).
            EngineLoop.PrefabContents[QuestPanelFactory.PREFAB_PATH] = prefab =>
            {
                prefab.AddComponent<RectTransform>();
                prefab.AddComponent<Animator>();
                prefab.AddComponent<StateMachineBehaviourListener>();
                prefab.AddComponent<QuestPanelView>().AnimationControllerPath = "Animations/UI/QuestPanel";
            };
            // The quest panels' config (an asset): the template the panels make their rewards' icons
            // of, a part of the UI; the backgrounds and icons blank.
            EngineLoop.AssetContents[QuestPanelConfig.CONFIG_FILE_PATH] = (config, holder) =>
                ((QuestPanelConfig)config).RewardTemplate = UiPart<QuestPanelRewardIconView>(holder, "RewardTemplate");
            // The game over flow's quest rollup screen (PvE and PvP): its view, with a holder for each
            // quest's panel, the quest panel prefab and the panel config.
            EngineLoop.PrefabContents["Prefabs/UI/QuestRollupScreen"] = prefab =>
            {
                var rollup = prefab.AddComponent<QuestRollupScreenView>();
                rollup.Panels = new List<QuestRollupPanelHolderView>();
                for (int holder = 0; holder < QuestRollupPanelHolders; holder++)
                    rollup.Panels.Add(UiPart<QuestRollupPanelHolderView>(prefab, "PanelHolder" + holder));
                var strangeView = prefab.AddComponent<QuestRollupScreenStrangeView>();
                strangeView.View = rollup;
                strangeView.QuestPanelPrefab = Resources.Load<GameObject>(QuestPanelFactory.PREFAB_PATH);
                strangeView.QuestPanelConfig = Resources.Load<QuestPanelConfig>(QuestPanelConfig.CONFIG_FILE_PATH);
            };
        }
    }
}
