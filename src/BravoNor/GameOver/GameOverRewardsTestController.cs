/*
 * Builds a test harness for the game-over reward panels from amounts set in the inspector. Awake
 * creates one GameOverRewardsTestPresentationManager per reward kind, each bound to its own button
 * and a hand-built context. It then prepares the card frames, the event progress bar and the event
 * reward card, and finally shows the screen. Each button steps its own panel through show and
 * collect independently of the screen controller. The manager's small state machine makes repeated
 * taps alternate between showing a panel and running its collection.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Engine.Components;
using BravoNor.ScheduledEvents;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class GameOverRewardsTestController : MonoBehaviour
    {
        public GameOverRewardsView TestView;

        public int TestSilverAmount;
        public HeroesButton SilverButton;

        public int TestGemAmount;
        public HeroesButton GemButton;
        
        public int TestSparksAmount;
        public HeroesButton SparksButton;
        
        public HeroesButton CardButton;
        
        public HeroesButton PackButton;
        
        /// <summary>
        /// Starting total for the event progress bar, and also the OriginalEventPoints of the event
        /// context.
        /// </summary>
        public int OriginalEventPointCount;
        /// <summary>
        /// Passed to the progress bar as its goal thresholds.
        /// </summary>
        public List<int> EventPointGoalThresholds;
        public int TestEventPointAmount;

        /// <summary>
        /// Any value above zero also sets OriginalEventBoostsCount to 1 in the generated context.
        /// </summary>
        public float TestEventPointMultiplierApplied;
        public HeroesButton EventPointButton;
        public List<CardColor> TestEventPointBonusColors = new List<CardColor>();

        public int TestEventPointRewardCard;

        public TestControllerCardResourceProvider CardResourceProvider; 
        
        private GameOverRewardsTestPresentationManager EventPointPresentationController;
        private GameOverRewardsTestPresentationManager GemPresentationController;
        private GameOverRewardsTestPresentationManager SparkPresentationController;
        private GameOverRewardsTestPresentationManager CardPresentationController;
        private GameOverRewardsTestPresentationManager PackPresentationController;
        private GameOverRewardsScreenController ScreenController;

        public void Awake()
        {
            // Constructing each manager hides its view and labels its button, so every panel
            // starts hidden before the screen is shown below.
            GemPresentationController = new GameOverRewardsTestPresentationManager(
                presentationView: TestView.GemRewardsPresentation,
                context: new GameOverRewardsViewContext
                {
                    Rewards = new RewardPresentation{
                        Gems = TestGemAmount,
                    }
                },
                presentationName: "Gems",
                button: GemButton);
            
            SparkPresentationController = new GameOverRewardsTestPresentationManager(
                presentationView: TestView.SparkRewardsPresentation,
                context: new GameOverRewardsViewContext
                {
                    Rewards = new RewardPresentation{
                        Sparks = TestSparksAmount,
                    }
                },
                presentationName: "Sparks",
                button: SparksButton);
            
            EventPointPresentationController = new GameOverRewardsTestPresentationManager(
                presentationView: TestView.EventPointRewardsPresentation,
                context: GenerateContextForEventPoints(),
                presentationName: "Event Points",
                button: EventPointButton);
            
            // A fixed card id is used for the card panel instead of an inspector field.
            CardPresentationController = new GameOverRewardsTestPresentationManager(
                presentationView: TestView.CardRewardsPresentation,
                context: new GameOverRewardsViewContext
                {
                    Rewards = new RewardPresentation
                    {
                        CardId = 1337
                    }
                },
                presentationName: "Card",
                button: CardButton);
            
            PackPresentationController = new GameOverRewardsTestPresentationManager(
                presentationView: TestView.PackRewardsPresentation,
                context: new GameOverRewardsViewContext
                {
                    Rewards = new RewardPresentation
                    {
                        PackId = "TestPack"
                    }     
                },
                presentationName: "Pack",
                button: PackButton);

            //Attach expected card frames
            TestView.CardRewardsPresentation.InstantiateAndAttachCardFrames();

            // Event presentation bar setup
            TestView.EventPointRewardsPresentation.ScheduledEventRewardScreenView.gameObject.SetActive(true);
            // The thresholds list is converted to an array, and the bar starts at
            // OriginalEventPointCount.
            TestView.EventPointRewardsPresentation.ScheduledEventRewardScreenView.ProgressBarView.SetProgressBar(
                EventPointGoalThresholds.ToArray(),
                OriginalEventPointCount);
            
            // Event presentation card setup
            DeckEditorCardSpriteCache cache = new DeckEditorCardSpriteCache(CardResourceProvider.GetCardSpriteResourceLoader(), CardResourceProvider.GetCardDataProvider());
            // Sprites load synchronously, so GetSprite on the next line can read the card's sprite
            // straight away.
            cache.LoadSpritesBlocking(new List<int> { TestEventPointRewardCard });
            Sprite sprite = cache.GetSprite(TestEventPointRewardCard);
            BravoNor.Core.Utilities.CardData data = CardResourceProvider.GetCardDataProvider().GetCardData(TestEventPointRewardCard);
            CollectionCardFrameViewConfiguration config = CollectionCardFrameViewConfiguration.CreateFromCardData(data, sprite);
            TestView.EventPointRewardsPresentation.ScheduledEventRewardScreenView.ScheduledEventRewardView.InstantiateAndAttachCardFrameView(config);

            //Start screen
            ScreenController = new GameOverRewardsScreenController(TestView);
            // Runs last, after every panel and the event views are set up.
            ScreenController.StartShowingScreen();
        }

        private GameOverRewardsViewContext GenerateContextForEventPoints()
        {
            // Combines the chosen colors as flags. An empty list leaves 0, and two colors give
            // their bitwise union.
            CardColor bonusColors = 0;
            foreach (var color in TestEventPointBonusColors)
            {
                bonusColors |= color;
            }
            
            return new GameOverRewardsViewContext
            {
                Rewards = new RewardPresentation
                {
                    BaseEventPoints = TestEventPointAmount,
                    EventPointMultiplier = TestEventPointMultiplierApplied,
                    EventPointBonusColors = bonusColors,
                    OriginalEventBoostsCount = TestEventPointMultiplierApplied > 0 ? 1 : 0,
                    OriginalEventPoints = OriginalEventPointCount,
                }
            };
        }

        public void ShowScreen()
        {
            ScreenController.StartShowingScreen();
        }

        public void HideScreen()
        {
            ScreenController.StartHidingScreen();
        }
    }
    

    public class GameOverRewardsTestPresentationManager
    {
        /// <summary>
        /// Hidden and Collected both lead to showing, and Shown leads to collecting. Collecting has
        /// no tap transition and is left only through the completion callback.
        /// </summary>
        private enum PresentationState { Hidden, Shown, Collecting, Collected }
        
        private readonly GameOverRewardPresentationView PresentationView;
        private readonly GameOverRewardsViewContext Context;
        private readonly string PresentationName;
        private readonly HeroesButton Button;

        private PresentationState CurrentPresentationState;
        private GameOverRewardPresentationController PresentationController;

        public GameOverRewardsTestPresentationManager(GameOverRewardPresentationView presentationView, GameOverRewardsViewContext context, string presentationName, HeroesButton button)
        {
            PresentationView = presentationView;
            Context = context;
            PresentationName = presentationName;
            Button = button;
            Button.TapSignal.AddListener(HandleButtonPress);
            Button.Label.SetText("Show " + presentationName);
            presentationView.Hide();
        }

        private void HandleButtonPress()
        {
            // A tap during Collecting reaches the default branch and throws; StartPresentation
            // makes the button non-interactable for that state.
            switch (CurrentPresentationState)
            {
                case PresentationState.Hidden:
                case PresentationState.Collected:
                    ShowPresentation();
                    CurrentPresentationState = PresentationState.Shown;
                    break;
                
                case PresentationState.Shown:
                    StartPresentation();
                    CurrentPresentationState = PresentationState.Collecting;
                    break;
                
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void ShowPresentation()
        {
            // A new controller is created on every show, so each cycle starts with fresh
            // controller state.
            PresentationController = PresentationView.CreateController();
            PresentationController.Show(PresentationView, Context); 
            Button.Label.SetText("Collect " + PresentationName);
        }

        public void StartPresentation()
        {
            PresentationController.StartPresentation(OnPresentationComplete);
            // Re-enabled only by OnPresentationComplete, once the controller reports completion.
            Button.interactable = false;
        }

        private void OnPresentationComplete()
        {
            Button.Label.SetText("Show " + PresentationName);
            Button.interactable = true;
            // Collected lets the next tap show the panel again.
            CurrentPresentationState = PresentationState.Collected;
        }
    }
}
