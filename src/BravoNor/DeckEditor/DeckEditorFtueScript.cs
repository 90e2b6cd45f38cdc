/*
 * Defines a scripted deck editor tutorial as ScriptableObject assets: a hero id, the cards in the
 * deck, the cards to add, and an ordered list of steps. GetInstance clones the script and each of
 * its steps, so runtime changes land on copies. Each step is started with the controller and a
 * completion callback. The waiting steps finish only when OnDeckContentsChanged finds their
 * condition met. ShowScrim completes when the tutorial it requests is dismissed, and
 * ProgressToNextScreen never calls the callback. The other steps act on the controller (arrows,
 * underlays, funnel events, user tags) and call the callback at once.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using BravoNor.Game;
using BravoNor.PVE;
using BravoNor.CopernicusEvents;
using BravoNor.Tutorial;
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.DeckEditor
{
    public class DeckEditorFtueScript : ScriptableObject
    {
        public string HeroId;
        public CardEntryGroup CardsInDeck = new CardEntryGroup();
        public CardEntryGroup CardsToAdd = new CardEntryGroup();

        public List<DeckEditorFtueStep> Steps = new List<DeckEditorFtueStep>();

        public DeckEditorFtueScript GetInstance()
        {
            // create a copy of ourselves, and copies of our sub objects, and return the copy. Used to create a copy of the inspector-only editor that can be safely messed with at run time
            var instance = Instantiate(this);
            // Instantiate(this) copies the Steps list but keeps references to the same step
            // assets. Each entry is therefore replaced with its own clone, so mutable step fields
            // such as CardMoves change only on the copy.
            for (var i = 0; i < Steps.Count; i++)
            {
                instance.Steps[i] = Instantiate(Steps[i]);
            }
            return instance;
        }
    }

    public class DeckEditorFtueStep : ScriptableObject
    {
        /// <summary>
        /// The base step does nothing and never invokes onComplete; subclasses report completion by
        /// invoking it.
        /// </summary>
        public virtual void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {

        }

        public virtual void OnDeckContentsChanged()
        {
            // meant to be overridden for steps that need this information
        }
    }

    public class DeckEditorFtueStepClearBouncingArrows : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            controller.ClearAllBouncingArrows();
            onComplete.Invoke();
        }
    }

    public class DeckEditorFtueStepShowScrim : DeckEditorFtueStep
    {
        public string ScrimPrefabPath;

        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            // The tutorial request reports dismissal through a Signal, so onComplete is attached
            // to a one-off Signal and this step completes when the scrim is dismissed.
            Signal shownScreenCameToTheFront = new Signal();
            shownScreenCameToTheFront.AddListener(onComplete);

            var receivedRequest = new TutorialRequest
            {
                BaseScreenName = "DeckEditor",
                TutorialTrigger = new DeckEditorFtueTutorialTrigger(ScrimPrefabPath),
                OnTutorialDismissed = shownScreenCameToTheFront
            };

            controller.ShowTutorialSignal.Dispatch(receivedRequest);
        }
    }

    public class DeckEditorFtueStepWaitForDeckToBeFull : DeckEditorFtueStep
    {
        private DeckEditorFtueFromScriptController Controller;
        private System.Action OnComplete;

        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            Controller = controller;
            OnComplete = onComplete;
        }

        /// <summary>
        /// Completes only when the deck count equals the required size exactly. Each later change
        /// that keeps that count calls OnComplete again.
        /// </summary>
        public override void OnDeckContentsChanged()
        {
            if (Controller.CardCounts.GetCardCount(CardLocation.Deck) == Controller.GetRequiredDeckSize())
            {
                OnComplete();
            }
        }
    }

    public class DeckEditorFtueStepWaitForAnyMove : DeckEditorFtueStep
    {
        /// <summary>
        /// Number of deck changes to wait for. It is decremented on the step instance itself. With
        /// CardMoves 2, the first change leaves 1 and the second reaches 0 and completes; every
        /// further change also calls OnComplete, because the count only keeps falling.
        /// </summary>
        public int CardMoves;
        private System.Action OnComplete;

        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            OnComplete = onComplete;
        }

        public override void OnDeckContentsChanged()
        {
            CardMoves--;
            if (CardMoves <= 0)
            {
                OnComplete();
            }
        }
    }

    public class DeckEditorFtueStepWaitForAllCardsToBeAdded : DeckEditorFtueStep
    {
        private DeckEditorFtueFromScriptController Controller;
        private System.Action OnComplete;

        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            Controller = controller;
            OnComplete = onComplete;
        }

        public override void OnDeckContentsChanged()
        {
            // Completes once the controller's collection of arrowed card view ids is empty,
            // checked after each deck change.
            if (Controller.BouncingArrowsForCardViewIds.Count == 0)
            {
                OnComplete();
            }
        }
    }

    public class DeckEditorFtueStepCollapseUnderlays : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            controller.DeckEditorView.CardScreenPanelManager.CollapseAllButtonUnderlays();
            onComplete.Invoke();
        }
    }

    public class DeckEditorFtueStepShowBouncingArrowOnCard : DeckEditorFtueStep
    {
        public int CardId;
        public CardLocation Location;

        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            controller.CreateBouncingArrow(CardId, Location);
            // The arrow is created first, then the card's handle in that location is looked up and
            // the panel focuses on it.
            var handle = controller.CardViews.FindHandleForCardIdInLocation(CardId, Location);
            controller.DeckEditorView.CardScreenPanelManager.FocusOnCard(handle,false);
            onComplete();
        }
    }

    public class DeckEditorFtueStepShowBouncingArrowOnCardsNotInDeck : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            // loop through all the cards and add arrows to the ones that are not in the deck
            var cardIdsInOwnedSection = controller.CardCounts.GetCardTypes(CardLocation.Owned);

            foreach (var cardId in cardIdsInOwnedSection)
            {
                var countInOwned = controller.CardCounts.GetCardCount(cardId, CardLocation.Owned);

                // The positive-count check skips card types listed as owned whose owned count is
                // zero.
                if (countInOwned > 0 && ShouldAddArrowToCard(cardId))
                {
                    controller.CreateBouncingArrow(cardId, CardLocation.Owned);
                }
            }

            onComplete.Invoke();
        }

        /// <summary>
        /// Hook for subclasses; the base version lets every owned card with a positive count get an
        /// arrow.
        /// </summary>
        protected virtual bool ShouldAddArrowToCard(int cardId)
        {
            return true;
        }
    }

    public class DeckEditorFtueStepShowBouncingArrowOnCardsNotInDeckExcept : DeckEditorFtueStepShowBouncingArrowOnCardsNotInDeck
    {
        public int CardIdToSkip;

        protected override bool ShouldAddArrowToCard(int cardId)
        {
            // With CardIdToSkip set to 12, every owned card with a positive count gets an arrow
            // except card 12.
            return CardIdToSkip != cardId;
        }
    }

    public class DeckEditorFtueStepSaveAsDefaultDeck : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            onComplete.Invoke();
        }
    }

    public class DeckEditorFtueStepProgressToNextScreen : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            // When plant FTUE progress is Done, the narrative moment is shown. Otherwise an FTUE
            // PvE match is configured and the game is shown. onComplete is not invoked in either
            // branch.
            if (controller.ProgressionUtility.GetPlantFtueProgress() == Progression.PlantFtueProgress.Done)
            {
                controller.ShowPlantNarrativeMomentSignal.Dispatch();
            }
            else
            {
                controller.MatchType.SetToPveMatch(PveMode.FTUE);
                controller.ProgressionUtility.SetGameConfigWithFtueProgression();
                controller.ShowGameSignal.Dispatch();
            }
        }
    }

    public class DeckEditorFtueStepCompleteFunnelStep : DeckEditorFtueStep
    {
        public CopernicusFunnelEventsVersionThree Event;

        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            controller.FunnelProgressTracker.CompleteEvent(Event);
            onComplete.Invoke();
        }
    }

    public class DeckEditorFtueStepMarkFtueDone : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, System.Action onComplete)
        {
            // Sets the completion tag that matches the current deckbuilder tutorial stage. Any
            // other stage sets no tag, but Save still runs and the step still completes.
            switch (controller.ProgressionUtility.GetPlantFtueProgress())
            {
                case Progression.PlantFtueProgress.InDeckbuilderTutorial1:
                    controller.UserService.Tag(Engine.Data.UserTag.HasCompletedDeckbuilderFtue1, 1);
                    break;
                case Progression.PlantFtueProgress.InDeckbuilderTutorial2:
                    controller.UserService.Tag(Engine.Data.UserTag.HasCompletedDeckbuilderFtue2, 1);
                    break;
                case Progression.PlantFtueProgress.InDeckbuilderTutorial3:
                    controller.UserService.Tag(Engine.Data.UserTag.HasCompletedDeckbuilderFtue3, 1);
                    break;
            }

            controller.UserService.Save();
            onComplete.Invoke();
        }
    }
}
