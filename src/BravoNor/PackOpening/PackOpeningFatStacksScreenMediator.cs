/*
 * Runs the pack opening screen in two stages: a fat-stacks presentation, then a summary screen
 * that slides up and reveals the rewards. On register it prepares both presentations, loads the
 * summary's resources and dispatches a card-grant signal for each hero reward. The first time the
 * screen is fully shown, the fat-stacks stage starts. Its completion chains through the slide, the
 * reveal, an optional tutorial, a continue tap, funnel tracking and hero narratives, and ends by
 * dispatching PackOpeningFinishedSignal with the screen config. The config read here is shared by
 * every later step.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.HeroReward;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Tutorial;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.PackOpening
{
    public class PackOpeningFatStacksScreenMediator : Mediator
    {
        [Inject]
        public PackOpeningFatStacksScreenView View { private get; set; }

        [Inject]
        public PackOpeningFatStacksPresentationController FatStacksPresentationController { private get; set; }

        [Inject]
        public PackOpeningSummaryScreenController PackOpeningSummaryScreenController { private get; set; }

        [Inject]
        public PackOpeningFinishedSignal PackOpeningFinishedSignal { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public HeroPurchasedNarrativeScreenManager HeroPurchasedNarrativeScreenManager { private get; set; }

        [Inject]
        public AddUnownedInitialCardsForHeroSignal AddUnownedInitialCardsForHeroSignal { private get; set; }

        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        [Inject]
        public ShowTutorialSignal ShowTutorialSignal { get; set; }

        [Inject]
        public TutorialManager TutorialManager { private get; set; }

        private PackOpeningScreenConfig PackOpeningScreenConfig;
        private PackOpeningSummaryScreenView PackOpeningScreen;

        public override void OnRegister()
        {
            // This is a persistent listener, so the summary controller is told every time the
            // screen is fully shown; OnRemove detaches it.
            View.GetLoadableScreen().OnScreenFullyShownSignal.AddListener(HandleFocused);
            PackOpeningScreenConfig = View.GetContext().Presentation;
            FatStacksPresentationController.PreparePresentation(View.FatStacksScene,
                View.PresentationConfig,
                PackOpeningScreenConfig);
            PackOpeningScreen = View.InstantiatePackOpeningSummaryScreen();
            bool throttleValue =
                ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.PackOpeningGroupByPack);
            PackOpeningSummaryScreenController.Setup(PackOpeningScreen, PackOpeningScreen.PresentationConfig,
                PackOpeningScreenConfig, throttleValue);
            // Starts the summary attach point 800 units below its resting position;
            // OnFatStacksDone tweens it back up to 0.
            View.PackOpeningSummaryScreenAttachPoint.anchoredPosition = new Vector2(0, -800);
            PackOpeningSummaryScreenController.LoadResources(View.SignalViewIsReady);

            foreach (string heroId in FindAllCollectedHeroes())
            {
                // There is one dispatch per hero reward, so a hero that appears in several rewards
                // is dispatched more than once. The callback ignores the card counts it receives.
                AddUnownedInitialCardsForHeroSignal.Dispatch(heroId, (Dictionary<int, int> cards) => { });
            }

            // Uses AddOnce, unlike HandleFocused above, so the fat-stacks presentation starts only
            // on the first full show.
            View.GetLoadableScreen().OnScreenFullyShownSignal.AddOnce(StartFatStacksPresentation);
        }


        public override void OnRemove()
        {
            base.OnRemove();

            View.GetLoadableScreen().OnScreenFullyShownSignal.RemoveListener(HandleFocused);
        }

        private void HandleFocused()
        {
            PackOpeningSummaryScreenController.HandleFocused();
        }

        private void StartFatStacksPresentation()
        {
            FatStacksPresentationController.StartPresentation(OnFatStacksDone);
        }

        private void OnFatStacksDone()
        {
            PackOpeningSummaryScreenController.PrepareRevealPresentation();

            // Turns off the fat-stacks interaction canvas before the summary slides in.
            View.FatStacksScene.InteractionCanvas.gameObject.SetActive(false);

            // Tweens the attach point's y from -800 to 0 over 0.5 seconds with cubic ease-out.
            // Halfway through the duration the ease has covered 1 - 0.5³ = 87.5% of the distance,
            // so y is -100. The reveal starts only when the tween completes.
            LTDescr tween = TweenFactory.GetInstance().Value(View.PackOpeningSummaryScreenAttachPoint.gameObject,
                (value) => { View.PackOpeningSummaryScreenAttachPoint.anchoredPosition = new Vector2(0, value); }, -800,
                0, 0.5f);
            tween.tweenType = LeanTweenType.easeOutCubic;
            tween.onComplete = StartPackOpeningSummaryPresentation;
        }

        private void StartPackOpeningSummaryPresentation()
        {
            PackOpeningSummaryScreenController.StartRevealPresentation(HandleRevealPresentationDone);
        }

        private void HandleRevealPresentationDone()
        {
            // Tutorial moments run only in FTUE mode; either way, the flow then waits for the
            // continue button.
            if (PackOpeningScreenConfig.InFtueMode)
            {
                ShowTutorialMoments();
            }

            // The cast requires the summary screen's panel manager to be a
            // PackOpeningSummaryPanelView and throws InvalidCastException otherwise.
            PackOpeningSummaryPanelView skipButton = (PackOpeningSummaryPanelView)PackOpeningScreen
                .CardScreenPanelManager;
            skipButton.ContinueButton.TapSignal.AddOnce(OnRevealPresentationDone);
        }

        private void OnRevealPresentationDone()
        {
            HandleFunnelProgress();
            // Subscribes before ShowNarratives, so Finish runs once the narratives report
            // completion, even if that happens during the call.
            HeroPurchasedNarrativeScreenManager.OnCompleteSignal.AddOnce(Finish);
            HeroPurchasedNarrativeScreenManager.ShowNarratives(FindAllCollectedHeroes());
        }

        /// <summary>
        /// Gathers the asset ids of HERO-type rewards across all packs in config order, keeping
        /// duplicates. Returns an empty list when there are none.
        /// </summary>
        private List<string> FindAllCollectedHeroes()
        {
            List<string> heroIds = new List<string>();

            foreach (PackOpeningScreenConfig.PackAndRewards pack in PackOpeningScreenConfig.Packs)
            {
                foreach (PackOpeningScreenConfig.PackRewardDisplay reward in pack.Rewards)
                {
                    if (reward.Type == InventoryType.HERO)
                    {
                        heroIds.Add(reward.AssetId);
                    }
                }
            }

            return heroIds;
        }

        private void HandleFunnelProgress()
        {
            // Maps the deckbuilder tutorial stage to its open-packs funnel event; any other
            // progress value records nothing.
            switch (ProgressionUtility.GetPlantFtueProgress())
            {
                case PlantFtueProgress.InDeckbuilderTutorial1:
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.OpenPacks1);
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial2:
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.OpenPacks2);
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial3:
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.OpenPacks3);
                    break;
            }
        }

        private void Finish()
        {
            PackOpeningFinishedSignal.Dispatch(PackOpeningScreenConfig);
        }

        private void ShowTutorialMoments()
        {
            TutorialManager.ManuallyRunTutorialsFromScreen(View.gameObject, "PackOpeningScreen");
        }
    }
}
