/*
 * Runs the deck editor as a scripted tutorial. SetConfig hands the script to the injected data
 * provider and sets the deck name on the saver. The script's steps then run one at a time,
 * starting once the editor signals it has loaded. Only cards registered in
 * BouncingArrowsForCardViewIds keep working Add and Remove buttons. A per-frame coroutine attaches
 * an arrow to each of those cards and pops them to the front. Each deck change prunes stale arrows
 * before the running step is notified.
 */
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Engine.Data;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;
using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.Application;
using BravoNor.DeckEditor.Ftue;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Progression;
using BravoNor.ScheduledEvents;
using BravoNor.Tutorial;
using System.Collections;
using BravoNor.Core.Services;
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Utilities;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueFromScriptController : DeckEditorController
	{
		[Inject]
		public ShowTutorialSignal ShowTutorialSignal { get; set; }
		[Inject]
		public ProgressionUtility ProgressionUtility { get; set; }
		[Inject]
		public ShowGameSignal ShowGameSignal { get; set; }
		[Inject]
		public ShowPlantNarrativeMomentSignal ShowPlantNarrativeMomentSignal { get; set; }
		[Inject]
		public UserService UserService { get; set; }
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { get; set; }
		[Inject]
		public RecentDeckHelper RecentDeckHelper { get; set; }
		[Inject]
		public FunnelProgressTracker FunnelProgressTracker { get; set; }
		[Inject]
		public MinimizeAndroidAppSignal MinimizeAndroidAppSignal { get; set; }
		[Inject]
		public FtueDeckEditorDataProvider FtueDeckEditorDataProvider { private get; set; }
		[Inject]
		public FtueDeckEditorDeckSaver FtueDeckEditorDeckSaver { private get; set; }
		[Inject]
		public IRoutineRunner IRoutineRunner { private get; set; }
		[Inject]
		public MatchType MatchType { get; set; }
		
		public GameObject BouncingArrowPrefab;
		/// <summary>
		/// Having a key here is what makes a card view editable during the tutorial. The tracker's
		/// arrow stays null until BouncingArrowUpdater finds the card's frame view and instantiates
		/// the prefab.
		/// </summary>
		public readonly Dictionary<FancyPanelItemHandle, BouncingArrowTracker> BouncingArrowsForCardViewIds = new Dictionary<FancyPanelItemHandle, BouncingArrowTracker>();
		
		private DeckEditorFtueFromScriptConfig DeckEditorFtueFromScriptConfig;
		
		
		public class BouncingArrowTracker
		{
			public GameObject InstantiatedBouncingArrow;
		}
		
		/// <summary>
		/// The cast throws InvalidCastException for any config that is not a
		/// DeckEditorFtueFromScriptConfig. The script and deck name are pushed into the injected
		/// provider and saver here, so they are in place before either is asked for cards or a
		/// name.
		/// </summary>
		public override void SetConfig(CardScreenConfig config)
		{
			base.SetConfig(config);
			DeckEditorFtueFromScriptConfig = (DeckEditorFtueFromScriptConfig)config;
			FtueDeckEditorDataProvider.Script = DeckEditorFtueFromScriptConfig.Script;
			FtueDeckEditorDeckSaver.DeckName = DeckEditorFtueFromScriptConfig.DeckName;
			// The arrow updater starts here and keeps looping each frame for as long as the
			// routine runner runs it.
			IRoutineRunner.StartCoroutine(BouncingArrowUpdater());
		}
		
		public override void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView)
		{
			base.SetDeckEditorView(view, owningView);
			
			view.HideCardFilterButton();
			DeckAndCollectionView.ForceFullVisibility(true);
		}
		
		protected override CardScreenDataProvider GetCardScreenDataProvider()
		{
			return FtueDeckEditorDataProvider;
		}
		
		protected override DeckEditorDeckSaver GetDeckEditorDeckSaver()
		{
			return FtueDeckEditorDeckSaver;
		}

		public int GetRequiredDeckSize()
		{
			int deckSize = GetScript().CardsInDeck.GetNumCards();
			int cardsToAdd = GetScript().CardsToAdd.GetNumCards();
			// Capped at 40. For example, 25 cards in the deck plus 10 to add gives 35, while 32
			// plus 12 gives 40.
			return System.Math.Min(40, (deckSize + cardsToAdd));
		}
		
		public DeckEditorFtueScript GetScript()
		{
			return DeckEditorFtueFromScriptConfig.Script;
		}
		
		public override void PerformAdditionalResourceLoadsAndSignalWhenDone(strange.extensions.signal.impl.Signal onDeckEditorLoadedSignal)
		{
			base.PerformAdditionalResourceLoadsAndSignalWhenDone(onDeckEditorLoadedSignal);
			
			BouncingArrowPrefab = ResourceLoader.LoadResource<GameObject>("Prefabs/FTUE/DeckEditorFtueBouncingArrow");
			// Steps wait for the loaded signal, so the first step starts against views that
			// already exist.
			onDeckEditorLoadedSignal.AddListener(StartNextStep);
		}
		
		private void StartNextStep()
		{
			// Only the head of Steps runs, and its completion callback drives the chain.
			GetScript().Steps[0].StartStep(this, OnStepComplete);
		}

		private void OnStepComplete()
		{
			// Finished steps are removed from the script's own list, so Steps[0] is always the
			// running step. When the list is empty, the chain stops.
			GetScript().Steps.RemoveAt(0);

			if (GetScript().Steps.Count > 0)
			{
				StartNextStep();
			}
		}
		
		// OVERRIDES
		protected override bool IsNewCard(int cardId, CardLocation cardLocation)
		{
			// A card is marked new only when it appears in CardsToAdd and is being shown in the
			// Owned location. The same card in the Deck location gets no marker.
			var addingCardIndex = GetScript().CardsToAdd.CardEntries.FindIndex(arg => arg.CardGuid == cardId);
			var addingCard = addingCardIndex >= 0;
			
			return (cardLocation == CardLocation.Owned && addingCard);
		}
		
		protected override string GetNewMarkerTextOverride(int cardId, CardLocation cardLocation)
		{
			// Cards absent from CardsInDeck get empty marker text. For a card whose CardsToAdd
			// entry has NumCopies 2, the marker is NEW_MARKER_FORMAT_STRING formatted with 2.
			var cardInDeckIndex = GetScript().CardsInDeck.CardEntries.FindIndex(arg => arg.CardGuid == cardId);
			var cardInDeck = cardInDeckIndex >= 0;
			if (!cardInDeck)
			{
				return string.Empty;
			}
			
			var addCardIndex = GetScript().CardsToAdd.CardEntries.FindIndex(arg => arg.CardGuid == cardId);
			int cardsToAdd = GetScript().CardsToAdd.CardEntries[addCardIndex].NumCopies;
			return string.Format(NEW_MARKER_FORMAT_STRING, cardsToAdd);
		}

		protected override CollectionCardButtonUnderlayView.ButtonStyleType[] GetButtonsForCard(int cardId, CardLocation cardLocation)
		{
			var buttons = base.GetButtonsForCard(cardId, cardLocation);
			
			var cardHandle = CardViews.FindHandleForCardIdInLocation(cardId, cardLocation);
			// Cards without an arrow keep their button layout, but Add becomes CantAdd and Remove
			// becomes CantRemove, so only arrowed cards can be moved.
			if (!BouncingArrowsForCardViewIds.ContainsKey(cardHandle))
			{
				for (int i = 0; i < buttons.Length; i++)
				{
					if (buttons[i] == CollectionCardButtonUnderlayView.ButtonStyleType.Add)
					{
						buttons[i] = CollectionCardButtonUnderlayView.ButtonStyleType.CantAdd;
					}
					else if (buttons[i] == CollectionCardButtonUnderlayView.ButtonStyleType.Remove)
					{
						buttons[i] = CollectionCardButtonUnderlayView.ButtonStyleType.CantRemove;
					}
				}
			}
			
			return buttons;
		}
		
		protected override void HandleCardButtonTapped(FancyPanelItemHandle cardHandle, CollectionCardButtonUnderlayView.ButtonStyleType buttonType)
		{
			// Arrowed cards pass every button to the base handler, while other cards pass only
			// Info. Taps on their disabled buttons are dropped.
			if (BouncingArrowsForCardViewIds.ContainsKey(cardHandle))
			{
				base.HandleCardButtonTapped(cardHandle, buttonType);
			}
			else if (buttonType == CollectionCardButtonUnderlayView.ButtonStyleType.Info)
			{
				base.HandleCardButtonTapped(cardHandle, buttonType);
			}
		}
		
		protected override void OnDeckContentsChanged()
		{
			base.OnDeckContentsChanged();

			DeckAndCollectionView.SetFinishForMeButtonVisible(false);

			// Arrows for cards that just ran out are cleared before the step hears of the change,
			// so the step sees an arrow set matching the new deck.
			UpdateBouncingArrowStatus();

			// Inform the current step of the change
			if (GetScript().Steps.Count > 0)
			{
				GetScript().Steps[0].OnDeckContentsChanged();
			}
		}
		
		/// <summary>
		/// Left empty, so the base rebuild after an inventory change does not run and the card set
		/// built from the script stays as it is.
		/// </summary>
		protected override void RebuildCardsAfterInventoryChange()
		{
		}
		
		public IEnumerator BouncingArrowUpdater()
		{
			// Loops forever, yielding once per frame. An arrow whose card frame is not built yet
			// is simply retried on a later frame.
			while (true)
			{
				// look for bouncing arrows without instantiated prefabs
				foreach (var arrowPair in BouncingArrowsForCardViewIds)
				{
					var tracker = arrowPair.Value;
					if (tracker.InstantiatedBouncingArrow == null)
					{
						var cardViewId = arrowPair.Key;
						var groupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(cardViewId);
						var cardHolder = groupView.GetCardFrameView(cardViewId);

						if (cardHolder != null)
						{
							GameObject newBouncingArrow = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(BouncingArrowPrefab, cardHolder.gameObject);
							// Unity UI draws siblings in order, so the first sibling is drawn
							// beneath the card frame's other children.
							newBouncingArrow.transform.SetAsFirstSibling();
							tracker.InstantiatedBouncingArrow = newBouncingArrow;
						}
					}
				}
				
				// Rerun every frame so arrowed cards stay in front even after the panels reorder.
				SetSortingOrderOnCardViewsForBouncingArrows();

				yield return null;	
			}
		}
		
		public void CreateBouncingArrow(int cardId, CardLocation location)
		{
			FancyPanelItemHandle cardHandle = CardViews.FindHandleForCardIdInLocation(cardId, location);
			// Dictionary.Add throws ArgumentException if this handle already has an arrow entry.
			BouncingArrowsForCardViewIds.Add(cardHandle, new BouncingArrowTracker());
		}
		
		private void UpdateBouncingArrowStatus()
		{
			// Handles are gathered first and cleared afterwards, because removing dictionary
			// entries inside the foreach would break its enumeration.
			var arrowsToClear = new List<FancyPanelItemHandle>();
			
			foreach (var kvp in BouncingArrowsForCardViewIds)
			{
				var cardHandle = kvp.Key;
				// An arrow is dropped when its card view no longer exists, or when the card's
				// count at that location reaches zero. An example is after its last copy has moved
				// into the deck.
				if (!CardViews.HasHandle(cardHandle))
				{
					arrowsToClear.Add(cardHandle);
				}
				else
				{
					var cardId = CardViews.GetCardId(cardHandle);
					var location = DeckEditorView.CardScreenPanelManager.GetCardLocation(cardHandle);
					var cardCount = CardCounts.GetCardCount(cardId, location);
					if (cardCount == 0)
					{
						arrowsToClear.Add(cardHandle);
					}
				}
			}

			for (int i = 0; i < arrowsToClear.Count; i++)
			{
				var cardHandle = arrowsToClear[i];
				ClearBouncingArrow(cardHandle);
			}
			
			if (arrowsToClear.Count > 0)
			{
				// Runs only when at least one arrow was cleared.
				DeckEditorView.CardScreenPanelManager.CollapseAllButtonUnderlays();
			}
		}
		
		public void ClearAllBouncingArrows()
		{
			// The keys are copied because ClearBouncingArrow removes entries from the dictionary
			// being walked.
			var cardIds = new List<FancyPanelItemHandle>(BouncingArrowsForCardViewIds.Keys);
			for (int i = 0; i < cardIds.Count; i++)
			{
				var cardHandle = cardIds[i];
				ClearBouncingArrow(cardHandle);
			}
		}
		
		private void ClearBouncingArrow(FancyPanelItemHandle cardHandle)
		{
			BouncingArrowTracker tracker = BouncingArrowsForCardViewIds[cardHandle];
			// If the card frame never appeared, no arrow object exists, and only the tracker entry
			// is removed.
			if (tracker.InstantiatedBouncingArrow != null)
			{
				Object.Destroy(tracker.InstantiatedBouncingArrow);
			}
			BouncingArrowsForCardViewIds.Remove(cardHandle);
		}
		
		private void SetSortingOrderOnCardViewsForBouncingArrows()
		{
			var keys = new List<FancyPanelItemHandle>();
			keys.AddRange(BouncingArrowsForCardViewIds.Keys);
			keys.Sort(CompareByGroupThenIndex);
			
			// bouncing arrow cardviews need to be in front so bouncing arrows don't get covered up
			for (int keyIndex = keys.Count - 1; keyIndex >= 0; keyIndex--)
			{
				// Keys are popped from the last in sorted order back to the first, so keys[0] is
				// the final card popped to the front.
				FancyPanelItemHandle cardView = keys[keyIndex];
				
				var groupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(cardView);
				groupView.PopCardToFront(keys[keyIndex]);
			}
		}
		
		protected override void OnBackButtonPressed()
		{
			// Dispatches the minimize signal instead of running the base back handling.
			MinimizeAndroidAppSignal.Dispatch();
		}

        
        /// <summary>
        /// Cards in different group views are ordered by the views' hash codes, which only gives a
        /// consistent grouping. Within one group, cards sort by their index in that group view.
        /// </summary>
        private int CompareByGroupThenIndex(FancyPanelItemHandle a, FancyPanelItemHandle b)
        {
            var aGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(a);
            var bGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(b);
            if (aGroupView != bGroupView)
            {
                return aGroupView.GetHashCode().CompareTo(bGroupView.GetHashCode());
            }

            var aIndex = aGroupView.GetCardIndexByHandle(a);
            var bIndex = bGroupView.GetCardIndexByHandle(b);
            return aIndex.CompareTo(bIndex);
        }
	}
}
