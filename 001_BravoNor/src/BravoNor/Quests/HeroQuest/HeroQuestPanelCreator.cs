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

        private QuestPanelConfig QuestPanelConfig;
        private HeroQuestInProgressConfig ProgressConfig;
        private HeroQuestPanelConfigurator Configurator;

        public QuestPanelConfig GetOrLoadQuestPanelConfig()
        {
            return QuestPanelConfig = QuestPanelConfig ?? Loader.LoadResource<QuestPanelConfig>(QuestPanelConfig.CONFIG_FILE_PATH);
        }

        private HeroQuestInProgressConfig GetOrLoadProgressConfig()
        {
            return ProgressConfig = ProgressConfig ?? Loader.LoadResource<HeroQuestInProgressConfig>(HeroQuestInProgressConfig.HERO_QUEST_PROGRESS_CONFIG_PATH);
        }

        private HeroQuestPanelConfigurator GetConfigurator()
        {
            return Configurator = Configurator ?? new HeroQuestPanelConfigurator(LockedItemSignal, HeroDataService, Loader,
                QuestPanelViewArgFactory, RewardCardViewFactory, LocalizationMapper, ShowRewardCardViewSignal);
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
            var instance = Object.Instantiate(prefab);
            instance.transform.SetParent(parent, false);
            return instance.GetComponent<T>();
        }
    }
}
