/*
 * Builds hero quest panels for the quest screen. CreatePanel picks the locked, completed or
 * in-progress prefab path from the hero quest progress config by the chain's status. The
 * in-progress case goes through CreatePanelWithSpecificProgress, using the current quest's
 * progress, goal and reward. Both configs and the panel configurator are made on first use and
 * kept in fields for later calls.
 */
using BravoNor.Core.Services;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.UI.RewardFactory;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// Builds hero quest panels from the prefabs the hero quest progress config names and fills
    /// them through the panel configurator. Configs are loaded once and kept.
    /// </summary>
    public class HeroQuestPanelCreator
    {
        [Inject] public ResourceLoader Loader { private get; set; }
        [Inject] public LockedItemSignal LockedItemSignal { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public QuestPanelViewArgFactory QuestPanelViewArgFactory { private get; set; }
        [Inject] public IRewardCardViewFactory RewardCardViewFactory { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public ShowRewardCardViewSignal ShowRewardCardViewSignal { private get; set; }
        [Inject] public QuestProgressUtils QuestProgressUtils { private get; set; }
        [Inject] public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
        [Inject] public QuestProvider QuestProvider { private get; set; }

        /// <summary>
        /// These stay null until first use; each getter below fills its field and returns the kept
        /// value afterwards.
        /// </summary>
        private QuestPanelConfig QuestPanelConfig;
        private HeroQuestInProgressConfig ProgressConfig;
        private HeroQuestPanelConfigurator Configurator;

        public QuestPanelConfig GetOrLoadQuestPanelConfig()
        {
            // The load result is assigned and returned in one step. If the loader returns null,
            // the field stays null and the next call tries the load again.
            return QuestPanelConfig = QuestPanelConfig ?? Loader.LoadResource<QuestPanelConfig>(QuestPanelConfig.CONFIG_FILE_PATH);
        }

        private HeroQuestInProgressConfig GetOrLoadProgressConfig()
        {
            return ProgressConfig = ProgressConfig ?? Loader.LoadResource<HeroQuestInProgressConfig>(HeroQuestInProgressConfig.HERO_QUEST_PROGRESS_CONFIG_PATH);
        }

        private HeroQuestPanelConfigurator GetConfigurator()
        {
            // The configurator is built once from the injected services as they are at that first
            // call.
            return Configurator = Configurator ?? new HeroQuestPanelConfigurator(LockedItemSignal, HeroDataService, Loader,
                QuestPanelViewArgFactory, RewardCardViewFactory, LocalizationMapper, ShowRewardCardViewSignal);
        }

        /// <summary>
        /// A panel for the chain's status: locked, completed, or in progress at the current
        /// quest's progress. Returns null when the prefab cannot be loaded.
        /// </summary>
        public HeroQuestPanelView CreatePanel(HeroQuestChainProgress data, Transform parent)
        {
            HeroQuestInProgressConfig config = GetOrLoadProgressConfig();
            switch (data.ChainProgressStatus)
            {
                case QuestChainStatus.Locked:
                    // A missing prefab yields null here, so the configurator is skipped and null
                    // is returned, which the mediator leaves out of its panel list.
                    var lockedView = Instantiate<HeroQuestPanelLockedView>(config.LockedPanelPrefabPath, parent);
                    if (lockedView != null)
                    {
                        GetConfigurator().ConfigureLockedPanel(lockedView, data);
                    }
                    return lockedView;
                case QuestChainStatus.Complete:
                    var completedView = Instantiate<HeroQuestPanelCompletedView>(config.CompletedPanelPrefabPath, parent);
                    if (completedView != null)
                    {
                        GetConfigurator().ConfigureCompletedPanel(completedView, data);
                    }
                    return completedView;
                // Every status other than Locked and Complete is shown as in progress, and it is
                // never marked as a new quest.
                default:
                    string questId = data.CurrentQuestId;
                    // Progress comes from the quest progress utilities, the goal from the quest
                    // definitions and the reward from the quest provider, all looked up by the
                    // chain's current quest.
                    return CreatePanelWithSpecificProgress(data, false, QuestProgressUtils.GetTotalQuestProgress(questId),
                        QuestDefinitionUtils.GetTotalQuestGoal(questId), QuestProvider.GetQuestReward(questId), parent);
            }
        }

        /// <summary>
        /// An in-progress panel showing the given progress rather than the quest's current one, so
        /// that a caller can animate from it. Returns null when the prefab cannot be loaded.
        /// </summary>
        public HeroQuestPanelView CreatePanelWithSpecificProgress(HeroQuestChainProgress data, bool isNewQuest, int progress, int goal, QuestReward reward, Transform parent)
        {
            HeroQuestInProgressConfig config = GetOrLoadProgressConfig();
            var view = Instantiate<HeroQuestPanelProgressView>(config.ProgressPanelPrefabPath, parent);
            if (view == null)
            {
                return null;
            }
            // Only the in-progress view gets the quest panel config, and it is set before
            // ConfigureInProgressPanel runs.
            view.PanelConfig = GetOrLoadQuestPanelConfig();
            GetConfigurator().ConfigureInProgressPanel(view, data, config, isNewQuest, progress, goal, reward);
            return view;
        }

        private T Instantiate<T>(string prefabPath, Transform parent) where T : Component
        {
            var prefab = Loader.LoadResource<GameObject>(prefabPath);
            if (prefab == null)
            {
                return null;
            }
            // Passing false to SetParent keeps the prefab's local position, rotation and scale
            // relative to the new parent.
            var instance = Object.Instantiate(prefab);
            instance.transform.SetParent(parent, false);
            // A prefab without a T component also yields null from this helper.
            return instance.GetComponent<T>();
        }
    }
}
