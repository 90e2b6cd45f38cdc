/*
 * Fills hero quest panels for the three chain states, using services passed to the constructor.
 * Locked and completed panels only receive panel data built from the chain progress, and the
 * locked one also gets the locked item signal. The in-progress panel also gets quest data from
 * QuestPanelViewArgFactory, and its button panel, step info and reward group are then set up from
 * that same data.
 */
using BravoNor.Core.Services;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.UI.RewardFactory;
using BravoNor.Utilities;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
  public class HeroQuestPanelConfigurator
  {
    private readonly LockedItemSignal LockedHeroSignal;
    private readonly HeroDataService HeroDataService;
    private readonly ResourceLoader Loader;
    private readonly QuestPanelViewArgFactory QuestPanelViewArgFactory;
    private readonly IRewardCardViewFactory CardViewController;
    private readonly LocalizationMapper LocalizationService;
    private readonly ShowRewardCardViewSignal ShowRewardCardViewSignal;
    /// <summary>
    /// Built lazily on the first in-progress setup and reused afterwards, so it keeps the
    /// heroPanelConfig from that first call.
    /// </summary>
    private HeroQuestProgressQuestSelectionButtonConfigurator ButtonConfigurator;

    public HeroQuestPanelConfigurator(
      LockedItemSignal lockedItemSignal,
      HeroDataService heroDataService,
      ResourceLoader loader,
      QuestPanelViewArgFactory questPanelArgFactory,
      IRewardCardViewFactory cardViewController,
      LocalizationMapper localizationService,
      ShowRewardCardViewSignal showRewardCardViewSignal)
    {
      // Dependencies are stored as given, without null checks.
      LockedHeroSignal = lockedItemSignal;
      HeroDataService = heroDataService;
      Loader = loader;
      QuestPanelViewArgFactory = questPanelArgFactory;
      CardViewController = cardViewController;
      LocalizationService = localizationService;
      ShowRewardCardViewSignal = showRewardCardViewSignal;
    }

    public void ConfigureLockedPanel(HeroQuestPanelLockedView lockedView, HeroQuestChainProgress data)
    {
      this.SetupBasePanel(lockedView, data);
      lockedView.Init(LockedHeroSignal);
    }

    public void ConfigureCompletedPanel(HeroQuestPanelCompletedView completedView, HeroQuestChainProgress data)
    {
      this.SetupBasePanel(completedView, data);
    }

    public void ConfigureInProgressPanel(
        HeroQuestPanelProgressView progressView,
        HeroQuestChainProgress data,
        HeroQuestInProgressConfig heroPanelConfig,
        bool isNewQuest,
        int progress,
        int goal,
        QuestReward reward)
    {
      // A fresh panel-args object is built per call; its Rewards is set before SetData so the view
      // receives the reward with the panel data.
      var panelData = this.CreatePanelArgs(data);
      var questPanelData = QuestPanelViewArgFactory.CreateArgs(data.CurrentQuestId, isNewQuest, progress, goal, reward);
      panelData.Rewards = reward;
      progressView.SetData(panelData, questPanelData);
      this.SetupButtonPanel(progressView.ButtonPanel, heroPanelConfig);
      this.SetupQuestStepInfoView(progressView.StepInfoView, panelData, questPanelData);
      this.SetupQuestRewardGroupView(
          progressView.StepInfoView,
          questPanelData,
          progressView.PanelConfig);
    }

    private void SetupBasePanel(HeroQuestPanelView panel, HeroQuestChainProgress data)
    {
      var panelData = this.CreatePanelArgs(data);
      panel.SetPanelData(panelData);
    }

    /// <summary>
    /// Each call builds new args from the chain progress plus the hero data, loader and
    /// localization services.
    /// </summary>
    private HeroQuestPanelView.PanelDataArgs CreatePanelArgs(HeroQuestChainProgress data)
    {
      return new HeroQuestPanelView.PanelDataArgs(data, HeroDataService, Loader, LocalizationService);
    }

    private void SetupButtonPanel(
      HeroQuestProgressButtonPanel buttonPanel,
      HeroQuestInProgressConfig heroPanelConfig)
    {
      this.ButtonConfigurator = this.ButtonConfigurator ?? new HeroQuestProgressQuestSelectionButtonConfigurator(this.Loader, heroPanelConfig);
      // Init comes before PopulatePanel so the panel has its button configurator when it builds
      // buttons.
      buttonPanel.Init(this.ButtonConfigurator);
      buttonPanel.PopulatePanel();
    }

    private void SetupQuestStepInfoView(QuestStepInfoView infoView, [CanBeNull] HeroQuestPanelView.PanelDataArgs heroQuestPanelDataArgs, [CanBeNull] QuestPanelView.DataArgs questPanelDataArgs)
    {
      // A missing view or missing quest args skips setup silently; null hero panel args are still
      // passed through to Setup.
      if (infoView == null || questPanelDataArgs == null)
      {
        return;
      }

      infoView.Setup(heroQuestPanelDataArgs, questPanelDataArgs);
    }

    private void SetupQuestRewardGroupView(QuestStepInfoView infoView, [CanBeNull] QuestPanelView.DataArgs questPanelDataArgs, [NotNull] QuestPanelConfig panelConfig)
    {
      QuestPanelRewardGroupView questPanelRewardGroupView = infoView.RewardGroupView;
      // Skips without error when the step view has no reward group or there are no quest args; the
      // panel config is required.
      if(questPanelRewardGroupView == null || questPanelDataArgs == null) {
        return;
      }

      questPanelRewardGroupView.Init(panelConfig, questPanelDataArgs, CardViewController, ShowRewardCardViewSignal);
    }
  }
}
