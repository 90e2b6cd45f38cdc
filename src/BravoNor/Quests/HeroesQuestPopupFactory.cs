/*
 * Builds quest popups by loading the popup prefab through the resource cache, instantiating it
 * under a parent and attaching a presentation controller that animates progress and reward
 * collection. CreatePopup returns the load request at once. The rest runs in HandlePopupCached
 * when the cache reports back: it instantiates the prefab, copies the parent canvas plane
 * distance, configures the view and only then hands the view to the caller's callback.
 * Configuration branches on the popup type: hero types get a hero panel and a hero controller, and
 * every other type gets a normal quest panel and controller. Both branches hook the same three
 * controller signals. A player input after the collect button appears starts reward collection,
 * and completion popups pass through an extra reward screen before the controller finishes.
 */
using System;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Quests.HeroQuest;
using UnityEngine;

namespace BravoNor.Quests
{
    public class HeroesQuestPopupFactory : QuestPopupFactory
    {
        private const string POPUP_PREFAB_PATH = "Prefabs/UI/Quests/QuestPopup";
        /// <summary>
        /// Localization key used as the title of the extra reward screen that completion popups
        /// dispatch through ShowQuestRewardsSignal.
        /// </summary>
        public const string QUEST_REWARD_TITLE_KEY = "HERO_QUESTS_REWARDS_TITLE";

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }
        [Inject]
        public Common.ResourceCache ResourceCache { private get; set; }
        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { private get; set; }
        [Inject]
        public QuestPanelFactory PanelFactory { private get; set; }
        [Inject] 
        public HeroQuest.QuestPanelViewArgFactory QuestPanelViewArgFactory { private get; set; }
        [Inject]
        public IQuestRewardTweenUtil IQuestRewardTweenUtil { private get; set; }
        [Inject]
        public HeroQuest.HeroQuestPanelCreator HeroPanelCreator { private get; set; }
        [Inject] 
        public Core.Services.HeroDataService HeroDataService { private get; set; }
        [Inject]
        public Utilities.LocalizationMapper LocalizationMapper { private get; set; }
        [Inject]
        public GameOverQuestRollupPresentationGenerator GameOverQuestRollupPresentationGenerator { private get; set; }
        [Inject]
        public ShowQuestRewardsSignal ShowQuestRewardsSignal { private get; set; }

        /// <summary>
        /// The configured view reaches the caller only through onCreated, which runs from the cache
        /// callback after instantiation and configuration are done; the returned request is the
        /// cache's own load request.
        /// </summary>
        public ResourceLoadRequest CreatePopup(QuestPopupConfig questPopupConfig, GameObject parent, Action<QuestPopupView> onCreated)
        {
            var resourceLoadRequest = ResourceCache.CacheResource(POPUP_PREFAB_PATH, (path, success) =>
            {
                HandlePopupCached(path, success, questPopupConfig, parent, onCreated);
            });
            return resourceLoadRequest;
        }
        
        /// <summary>
        /// On a failed load this throws, so the callback is not invoked and no view is produced.
        /// </summary>
        private void HandlePopupCached(string path, bool success, QuestPopupConfig questPopupConfig, GameObject parent, Action<QuestPopupView> callback)
        {
            if (!success)
            {
                throw new Exception("Could not load Quest Popup prefab @ " + path);
            }

            // The prefab is read back from the cache by the path the cache reported, so
            // CacheResource must have completed successfully before this lookup.
            var prefab = (GameObject)ResourceCache.GetCachedResource(path);
            var popupInstance = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(prefab, parent);

            // Runs before configuration so the popup canvas sits at the same plane distance as the
            // canvas it is opened over.
            SetCorrectPlaneDistance(parent, popupInstance);

            var popupView = popupInstance.GetComponent<QuestPopupView>();
            ConfigureView(popupView, questPopupConfig);

            callback(popupView);
        }

        private void SetCorrectPlaneDistance(GameObject parent, GameObject popupInstance)
        {
            // GetComponentInChildren also checks the object itself; if either side has no canvas,
            // the plane distance is left as the prefab set it.
            var parentCanvas = parent.GetComponentInChildren<Canvas>();
            var popupCanvas = popupInstance.GetComponentInChildren<Canvas>();
            if (parentCanvas != null && popupCanvas != null)
            {
                popupCanvas.planeDistance = parentCanvas.planeDistance;
            }
        }

        private void ConfigureView(QuestPopupView popupView, QuestPopupConfig questPopupConfig)
        {
            // Both flags come from the same test: Completed and HeroCompleted popups are treated
            // as completions and also wait for a tap to continue.
            popupView.IsCompletion = IsCompletionPopup(questPopupConfig);
            popupView.TapToContinue = IsCompletionPopup(questPopupConfig);

            // The popup type is applied to the view before either branch builds its panel, with
            // the resource loader passed along for whatever the type needs to load.
            popupView.SetPopupType(questPopupConfig.QuestPopupType, ResourceLoader);

            if (IsHeroQuestPopup(questPopupConfig))
            {
                ConfigureViewAsHeroQuestPopup(popupView, questPopupConfig);
            }
            else
            {
                ConfigureViewAsNormalQuestPopup(popupView, questPopupConfig);
            }
        }

        /// <summary>
        /// Only HeroProgress, HeroCompleted and HeroNew take the hero panel path; Invalid,
        /// Progress, New and Completed take the normal path.
        /// </summary>
        private bool IsHeroQuestPopup(QuestPopupConfig questPopupConfig)
        {
            switch (questPopupConfig.QuestPopupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.HeroProgress:
                case QuestPopupTypeViewArg.QuestPopupType.HeroCompleted:
                case QuestPopupTypeViewArg.QuestPopupType.HeroNew:
                    return true;
                default:
                    return false;
            }
        }

        private bool IsCompletionPopup(QuestPopupConfig questPopupConfig)
        {
            switch (questPopupConfig.QuestPopupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.Completed:
                case QuestPopupTypeViewArg.QuestPopupType.HeroCompleted:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True for New and HeroNew; the hero branch passes this flag to the panel creator.
        /// </summary>
        private bool IsNewPopup(QuestPopupConfig questPopupConfig)
        {
            return questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.HeroNew || 
                   questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.New;
        }

        private void ConfigureViewAsNormalQuestPopup(QuestPopupView popupView, QuestPopupConfig questPopupConfig)
        {
            // The normal panel is created inside the view's PanelHolder and stored on the view,
            // and the controller built below animates this same panel.
            popupView.Panel = PanelFactory.Create(popupView.PanelHolder);
            popupView.Panel.SetRefreshable(false);
            var isNew = questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.HeroNew || 
                        questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.New;
            // The panel is first populated with the initial progress and the goal. For example,
            // with InitialProgress 2 and GoalProgress 5 the panel shows 2 of 5 before any
            // animation runs.
            var args = QuestPanelViewArgFactory.CreateArgs(
                questPopupConfig.QuestId, 
                isNew, 
                questPopupConfig.InitialProgress, 
                questPopupConfig.GoalProgress, 
                questPopupConfig.Reward);
            popupView.Panel.PopulateData(args);

            // The controller animates from InitialProgress to FinalProgress. The panel data is
            // generated in the InProgress state at the initial progress, so a popup with
            // InitialProgress 2 and FinalProgress 5 starts from the pre-change state even when it
            // reports a completion.
            var questRollupQuestPresentation = new QuestRollupQuestPresentation
            {
                InitialProgress = questPopupConfig.InitialProgress,
                FinalProgress = questPopupConfig.FinalProgress,
                PanelData = GameOverQuestRollupPresentationGenerator.GenerateDataArgs(questPopupConfig.QuestId, Engine.Data.QuestProgression.ProgressionState.InProgress, questPopupConfig.InitialProgress, questPopupConfig.Reward),
                QuestId = questPopupConfig.QuestId,
                Type = GetRollupTypeFromPopupType(questPopupConfig.QuestPopupType),
            };

            var questPanel = HeroPanelCreator.GetOrLoadQuestPanelConfig();
            // The tween timings are read from the panel instance, so changing them on the panel
            // prefab changes the popup animation.
            var controller = new NormalQuestPanelProgressAndRewardPresentationController(
                questRollupQuestPresentation,
                popupView.Panel,
                questPanel,
                popupView.gameObject,
                IQuestRewardTweenUtil,
                popupView.Panel.ProgressTweenTime,
                popupView.Panel.ProgressTweenType,
                popupView.Panel.DelayBetweenMultipleRewards,
                popupView.Panel.CollectFadeTime,
                popupView.Panel.CollectTweenTime,
                popupView.Panel.CollectTweenType);
            popupView.SetPresentationController(controller);
            // Forwards the start of the progress animation to the view's signal; the popup
            // mediator listens to it to play the progress bar sound.
            controller.OnProgressAnimationStarted.AddListener(delegate(QuestRollupQuestPresentation arg)
            {
                popupView.ProgressAnimationStartedSignal.Dispatch();
            });
            // The input listener is attached only after the collect button is shown, so taps
            // during the progress animation do not start collecting. Both registrations are
            // AddOnce, so one tap starts collection once.
            controller.OnCollectButtonShownSignal.AddOnce(() =>
            {
                popupView.InputSignal.AddOnce(controller.StartCollectingRewards);
            });
            // After the last reward is collected, ShowExtraRewardScreens decides whether the
            // controller finishes right away or after the extra reward screen.
            controller.OnAllRewardsCollectedSignal.AddOnce(() =>
            {
                ShowExtraRewardScreens(questPopupConfig, controller);
            });
        }

        private void ConfigureViewAsHeroQuestPopup(QuestPopupView popupView, QuestPopupConfig questPopupConfig)
        {
            // The hero panel is built from the chain progress, the new flag, the initial and goal
            // progress and the reward, and is placed inside HeroQuestPanelHolder.
            popupView.HeroQuestPanel = HeroPanelCreator.CreatePanelWithSpecificProgress(
                questPopupConfig.HeroQuestChainProgress,
                IsNewPopup(questPopupConfig),
                questPopupConfig.InitialProgress,
                questPopupConfig.GoalProgress,
                questPopupConfig.Reward,
                popupView.HeroQuestPanelHolder);

            // When the panel is a RectTransform, anchors 0 to 1 with zero offsets stretch it to
            // fill the holder exactly; any other transform is left as created.
            var rect = popupView.HeroQuestPanel.transform as RectTransform;

            if (rect != null)
            {
                rect.anchorMax = Vector2.one;
                rect.anchorMin = Vector2.zero;
                rect.offsetMax = Vector2.zero;
                rect.offsetMin = Vector2.zero;
            }

            // Same presentation as the normal path, plus hero panel data built from the chain
            // progress and the hero, resource and localization services.
            var questRollupQuestPresentation = new QuestRollupQuestPresentation
            {
                InitialProgress = questPopupConfig.InitialProgress,
                FinalProgress = questPopupConfig.FinalProgress,
                HeroPanelData = new HeroQuestPanelView.PanelDataArgs(questPopupConfig.HeroQuestChainProgress, HeroDataService, ResourceLoader, LocalizationMapper),
                PanelData = GameOverQuestRollupPresentationGenerator.GenerateDataArgs(questPopupConfig.QuestId, Engine.Data.QuestProgression.ProgressionState.InProgress, questPopupConfig.InitialProgress, questPopupConfig.Reward),
                QuestId = questPopupConfig.QuestId,
                Type = GetRollupTypeFromPopupType(questPopupConfig.QuestPopupType),
            };

            // The cast requires the created hero panel to be a HeroQuestPanelProgressView. Tween
            // timings come from its step info view rather than from the panel itself.
            var progressView = (HeroQuestPanelProgressView)popupView.HeroQuestPanel;
            var stepInfoView = progressView.StepInfoView;
            var controller = new HeroQuestPanelProgressAndRewardPresentationController(
                questRollupQuestPresentation, 
                progressView,
                HeroPanelCreator.GetOrLoadQuestPanelConfig(), 
                popupView.gameObject, 
                IQuestRewardTweenUtil, 
                stepInfoView.ProgressTweenTime, 
                stepInfoView.ProgressTweenType, 
                stepInfoView.DelayBetweenMultipleRewards, 
                stepInfoView.CollectFadeTime, 
                stepInfoView.CollectTweenTime, 
                stepInfoView.CollectTweenType);
            popupView.SetPresentationController(controller);
            controller.OnProgressAnimationStarted.AddListener(delegate(QuestRollupQuestPresentation arg)
            {
                popupView.ProgressAnimationStartedSignal.Dispatch();
            });
            controller.OnCollectButtonShownSignal.AddOnce(() =>
            {
                popupView.InputSignal.AddOnce(controller.StartCollectingRewards);
            });
            controller.OnAllRewardsCollectedSignal.AddOnce(() =>
            {
                ShowExtraRewardScreens(questPopupConfig, controller);
            });
        }
        
        /// <summary>
        /// Completion popups dispatch the reward screen and pass FinishCollectingRewards as its
        /// continuation, so the controller finishes only when that screen is done; every other
        /// popup finishes at once.
        /// </summary>
        private void ShowExtraRewardScreens(
            QuestPopupConfig questPopupConfig, QuestPanelProgressAndRewardPresentationController controller)
        {
            if (IsCompletionPopup(questPopupConfig))
            {
                ShowQuestRewardsSignal.Dispatch(GenerateRewardPresentationForExtraRewardScreen(questPopupConfig.Reward), controller.FinishCollectingRewards);
            }
            else
            {
                controller.FinishCollectingRewards();
            }
        }
        
        /// <summary>
        /// Invalid is mapped to NewQuest along with New and HeroNew. A value outside the enum
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private QuestRollupQuestPresentationType GetRollupTypeFromPopupType(QuestPopupTypeViewArg.QuestPopupType popupType)
        {
            switch (popupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.Invalid:
                case QuestPopupTypeViewArg.QuestPopupType.New:
                case QuestPopupTypeViewArg.QuestPopupType.HeroNew:
                    return QuestRollupQuestPresentationType.NewQuest;
                case QuestPopupTypeViewArg.QuestPopupType.Progress:
                case QuestPopupTypeViewArg.QuestPopupType.HeroProgress:
                    return QuestRollupQuestPresentationType.Progressed;
                case QuestPopupTypeViewArg.QuestPopupType.Completed:
                case QuestPopupTypeViewArg.QuestPopupType.HeroCompleted:
                    return QuestRollupQuestPresentationType.Completed;
                default:
                    throw new ArgumentOutOfRangeException("popupType", popupType, null);
            }
        }

        /// <summary>
        /// A reward without a card id yields CardId -1.
        /// </summary>
        private RewardPresentation GenerateRewardPresentationForExtraRewardScreen(Engine.Data.QuestReward questReward)
        {
            return new RewardPresentation
            {
                CardId = questReward.cardId ?? -1,
                TitleLocKey = QUEST_REWARD_TITLE_KEY,
            };
        }
    }
}
