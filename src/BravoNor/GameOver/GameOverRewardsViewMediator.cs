/*
 * Runs the game-over rewards screen. On registration it reads the view's context, sets the title,
 * and creates a presentation controller for each reward panel in a fixed order: gems, sparks,
 * event points, card, pack. Panels whose controller reports it is needed are shown at once and
 * queued; the rest are hidden. Once the screen is fully shown, the queue plays one presentation at
 * a time, each completion starting the next. When the queue runs out, the screen hides and then
 * invokes the context's OnCompleteCallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.ScheduledEvents;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class GameOverRewardsViewMediator : Mediator
    {
        /// <summary>
        /// Name of the sound parameter that is set from the number of event bonus colors.
        /// </summary>
        private const string EVENT_MULTIPLIER_RTPC = "EventRewards_Multiplier";

        [Inject] public GameOverRewardsView View { private get; set; }
        [Inject] public AnimateGemIncreaseSignal AnimateGemIncreaseSignal { private get; set; }
        [Inject] public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }
        [Inject] public ScheduledEventsSnapshotModel ScheduledEventsSnapshotModel { private get; set; }
        [Inject] public BravoNor.Core.Utilities.CardDataProvider CardDataProvider { private get; set; }
        [Inject] public ResourceLoader ResourceLoader { private get; set; }
        [Inject] public GenericSoundSignal GenericSoundSignal { private get; set; }
        [Inject] public SoundManagerInterface SoundManagerInterface { private get; set; }
        [Inject] public StringFormatter StringFormatter { private get; set; }
        [Inject] public TopHudProvider TopHudProvider { private get; set; }
        [Inject] public PackDataModel PackDataModel { private get; set; }

        /// <summary>
        /// Read once in OnRegister and shared by every presentation controller and reward callback.
        /// </summary>
        private GameOverRewardsViewContext Context;

        /// <summary>
        /// Queue of presentations still to play; AdvancePresentationQueue removes entries from the
        /// front.
        /// </summary>
        private readonly List<GameOverRewardPresentationController> PresentationControllers =
            new List<GameOverRewardPresentationController>();

        private GameOverRewardsScreenController ScreenController;

        public override void OnRegister()
        {
            base.OnRegister();

            Context = View.GetContext();
            View.Title.SetKey(Context.TitleLocKey);
            
            ScreenController = new GameOverRewardsScreenController(View);
            // The queue starts only after the screen's show has finished, not when the show is
            // requested.
            ScreenController.OnScreenFullyShownSignal.AddListener(OnFullyShown);

            CreatePresentationController(
                rewardPresentationView: View.GemRewardsPresentation,
                onRewardCollected: () => {
                    // Reads Gems from the shared context at the moment the reward lands.
                    AnimateGemIncreaseSignal.Dispatch(Context.Rewards.Gems);
                });

            CreatePresentationController(
                rewardPresentationView: View.SparkRewardsPresentation, 
                onRewardCollected: BumpCollectionIcon);
        
            // Event points get a no-op collected handler.
            CreatePresentationController(
                rewardPresentationView: View.EventPointRewardsPresentation, 
                onRewardCollected: () => {});

            CreatePresentationController(
                rewardPresentationView: View.CardRewardsPresentation,
                onRewardCollected: BumpCollectionIcon);

            CreatePresentationController(
                rewardPresentationView: View.PackRewardsPresentation,
                onRewardCollected: BumpCollectionIcon);

            // Art and sprites are loaded synchronously here, before StartShowingScreen at the end
            // of this method.
            if (Context.Rewards.HasPack())
            {
                Sprite packImage = LoadPackRewardSprite(Context.Rewards.PackId);
                View.PackRewardsPresentation.SetPackImage(packImage);
            }
            
            if (Context.Rewards.HasCard())
            {
                View.CardRewardsPresentation.InstantiateAndAttachCardFrames();
                int cardId = Context.Rewards.CardId;
                BravoNor.Core.Utilities.CardData sparkCardData = CardDataProvider.GetCardData(cardId);
                DeckEditorCardSpriteCache cache = new DeckEditorCardSpriteCache(ResourceLoader, CardDataProvider);
                cache.LoadSpritesBlocking(new List<int> {cardId});
                Sprite cardSprite = cache.GetSprite(cardId);
                CollectionCardFrameViewConfiguration config =
                    CollectionCardFrameViewConfiguration.CreateFromCardData(sparkCardData, cardSprite);
                View.CardRewardsPresentation.SetCardFrameConfig(ref config);
            }

            // The event comes from the snapshot model's locked id for this game. If no
            // configuration is found, the progress bar, event card and sound parameter setup are
            // all skipped.
            int eventId = ScheduledEventsSnapshotModel.LockedEventIdForCurrentGame;
            EventConfiguration eventConfig = ScheduledEventsUtility.FindEventConfiguration(eventId);
            if (eventConfig != null)
            {
                // The bar starts from the points held before this game's rewards.
                int challengeStartPoints = Context.Rewards.OriginalEventPoints;
                
                //Progress bar
                ScheduledEventBarView progressBar = View.GetScheduledEventBarView();
                progressBar.ProgressBar.SetValueFormatter(StringFormatter.FormatAsStoreNumber);
                progressBar.SetProgressBar(
                    eventConfig.Thresholds.ToArray(),
                    challengeStartPoints);
            
                // Event card
                View.GetScheduledEventRewardView()
                    .InstantiateAndAttachCardFrameView(ResourceLoader, CardDataProvider, eventConfig.Card);

                SetMultiplierLevelRtpc();
            }

            // Sound listeners are attached whether or not an event configuration exists.
            AttachRewardViewSignalsForSounds();
            ScreenController.StartShowingScreen();
        }

        private void BumpCollectionIcon()
        {
            TopHudProvider.GetTopHud().HudCollectionIconView.Bump();
        }

        private void SetMultiplierLevelRtpc()
        {
            List<CardColor> colors = CardColorUtils.GetColors(Context.Rewards.EventPointBonusColors);
            // Example: two bonus colors with a multiplier of 1.5 set the parameter to 2; a
            // multiplier of 0 sets it to 0 regardless of colors.
            int multiplierLevel = colors.Count;

            bool wasMultiplierApplied = Context.Rewards.EventPointMultiplier > 0;
            SoundManagerInterface.SetRtpc(EVENT_MULTIPLIER_RTPC, wasMultiplierApplied ? multiplierLevel : 0);
        }

        private void AttachRewardViewSignalsForSounds()
        {
            ScheduledEventRewardView eventRewardView = View.GetScheduledEventRewardView();
            eventRewardView.OnBarToDisplayTweenStartedSignal.AddListener(() => GenericSoundSignal.Dispatch(
                GenericSoundData.GetInstance(eventRewardView.BarToDisplayTweenStartSound)));

            eventRewardView.OnBarToDisplayTweenFinishedSignal.AddListener(() => GenericSoundSignal.Dispatch(
                GenericSoundData.GetInstance(eventRewardView.BarToDisplayTweenEndSound)));

            eventRewardView.OnDisplayToCollectTweenStartedSignal.AddListener(() => GenericSoundSignal.Dispatch(
                GenericSoundData.GetInstance(eventRewardView.DisplayToCollectTweenStartSound)));

            eventRewardView.OnDisplayToCollectTweenFinishedSignal.AddListener(() => GenericSoundSignal.Dispatch(
                GenericSoundData.GetInstance(eventRewardView.DisplayToCollectTweenEndSound)));
        }

        private void OnFullyShown()
        {
            AdvancePresentationQueue();
        }

        private void CreatePresentationController(
            GameOverRewardPresentationView rewardPresentationView, System.Action onRewardCollected)
        {
            GameOverRewardPresentationController presentationController = rewardPresentationView.CreateController();
            // A panel that is not needed is hidden, never queued and never subscribed, so it plays
            // no part in the sequence.
            if (presentationController.IsNeeded(Context))
            {
                PresentationControllers.Add(presentationController);
                
                presentationController.OnRewardCollected.AddListener(onRewardCollected);
                // Every needed panel is shown here at once; the queue only sequences the collect
                // step.
                presentationController.Show(rewardPresentationView, Context);
            }
            else
            {
                rewardPresentationView.Hide();
            }
        }

        private void AdvancePresentationQueue()
        {
            // With nothing left, including when no panel was needed, the screen starts hiding. The
            // hidden listener is attached just before hiding begins.
            if (PresentationControllers.Count == 0)
            {
                ScreenController.OnScreenFullyHiddenSignal.AddListener(OnFullyHidden);
                ScreenController.StartHidingScreen();
                return;
            }

            GameOverRewardPresentationController presentationController = PresentationControllers[0];
            PresentationControllers.RemoveAt(0);
            // Passing this method as the completion callback chains the presentations, so each one
            // starts only after the previous one reports completion.
            presentationController.StartPresentation(AdvancePresentationQueue);
        }

        private void OnFullyHidden()
        {
            // A null callback is skipped.
            Context.OnCompleteCallback?.Invoke();
        }

        private Sprite LoadPackRewardSprite(string packId)
        {
            string packArt = PackDataModel.GetArtAsset(packId);
            // The art asset name from the pack data model is appended to the Store/PackArt2D/
            // resource folder.
            string artPath = $"Store/PackArt2D/{packArt}";
            return ResourceLoader.LoadResource<Sprite>(artPath);
        }
    }
}
