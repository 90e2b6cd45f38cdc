/*
 * Runs the two-option hero reward screen from asset loading through the claim and the card
 * collection animation. With fewer than two offered hero ids, OnRegister completes at once.
 * Otherwise the screen's subresource signal starts two async panel loads, and when both arrive the
 * loaded signal lets the screen report ready and enables claiming. A claim grants the hero and its
 * initial cards. A chain of view animation signals then steps through two color pages of collected
 * cards before the complete signal ends the flow. OnRemove cancels pending loads and asks for a
 * server sync.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CardInspection;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.HeroReward
{
	public class HeroRewardChoiceViewMediator : Mediator
	{
		const string MINIHEROINSPECTIONPANEL_PREFAB = "Prefabs/UI/MiniHeroInspectionPanel";

		[Inject]
		public HeroRewardChoiceView View { private get; set; }

		[Inject]
		public HeroRewardChoiceStartSignal HeroRewardChoiceStartSignal { private get; set; }

		[Inject]
		public HeroRewardChoiceLoadedSignal HeroRewardChoiceLoadedSignal { private get; set; }

		[Inject]
		public HeroRewardChoiceCompleteSignal HeroRewardChoiceCompleteSignal { private get; set; }

		[Inject]
		public AddHeroesToLocalPlayerInventorySignal AddHeroesToLocalPlayerInventorySignal { private get; set; }

		[Inject]
		public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

		[Inject]
		public HeroRewardChoiceBeginSubresourceLoadSignal LoadSubresourceSignal { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }
		
		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public HeroRewardChoiceCardViewFactory CardViewFactory { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public ISyncCoordinator ServerSyncCoordinator { private get; set; }

		[Inject]
		public AddUnownedInitialCardsForHeroSignal AddUnownedInitialCardsForHeroSignal { private get; set; }

		[Inject]
		public CardDataProvider CardDataProvider { private get; set; }

		[Inject]
		public UserService UserService { private get; set; }

		/// <summary>
		/// Pending panel load per option slot. Each entry is cleared when its view arrives, so
		/// OnRemove cancels only unfinished requests.
		/// </summary>
		private List<ResourceLoadRequest> ActiveLoadRequests;
		/// <summary>
		/// Loaded inspection panels by option index, used later to play the hide-text animation on
		/// the claimed one.
		/// </summary>
		private List<HeroInspectionPanelView> AttachedInspectionPanelViews;

		/// <summary>
		/// Map of card id to copy count, returned by the initial-cards signal and expanded by
		/// LoadCardsForColor into one entry per copy.
		/// </summary>
		private Dictionary<int, int> AddedInitialCards;

		private List<string> RewardHeroIds;
		private List<HeroRewardOptionView> OptionViews;
		private HeroRewardChoiceConfig HeroRewardChoiceConfig;

		/// <summary>
		/// Set only once both panels are attached and cleared on the first claim, so a press during
		/// loading or a second press does nothing.
		/// </summary>
		private bool CanClaim;
		/// <summary>
		/// Counts down from 2 as each panel arrives; reaching zero fires the loaded signal.
		/// </summary>
		private int RewardViewsToLoad;
		/// <summary>
		/// Index 0 or 1 of the chosen option, read by the later animation handlers.
		/// </summary>
		private int ClaimedOption;

		public override void OnRegister()
		{
			HeroRewardChoiceConfig = View.HeroRewardChoiceConfig;
			RewardHeroIds = View.RewardOptionsHeroIds;

			// With fewer than two options there is nothing to choose, so the flow completes at
			// once and no lists or listeners are created.
			if (RewardHeroIds.Count < 2)
			{
				HeroRewardChoiceCompleteSignal.Dispatch(HeroRewardChoiceConfig);
				return;
			}

			View.MainCanvas.worldCamera = Camera.main;
			// Pre-filled with two nulls so the load callbacks can assign by index 0 or 1 instead
			// of calling Add.
			ActiveLoadRequests = new List<ResourceLoadRequest> { null, null };
			AttachedInspectionPanelViews = new List<HeroInspectionPanelView> { null, null };

			OptionViews = new List<HeroRewardOptionView> { View.RewardOption1, View.RewardOption2 };

			SetupListeners();
			// Asset loading waits until the loadable screen dispatches the subresource signal from
			// OnScreenLoaded.
			LoadSubresourceSignal.AddListener(StartAssetLoadRequests);
		}

		public override void OnRemove()
		{
			RemoveListeners();
			// The empty-list fallback covers the early-exit path in OnRegister, where the request
			// list is never created.
			foreach(var request in ActiveLoadRequests ?? new List<ResourceLoadRequest>())
			{
				if(request != null)
				{
					request.Cancel();
				}
			}

			CardViewFactory.CancelActiveRequest();
			// Both data types are marked as needing server level before SyncData is called once to
			// act on them.
			ServerSyncCoordinator.RequestSyncLevel(SyncDataType.ServerData, SyncLevelRequired.Server, null);
			ServerSyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.Server, null);
			ServerSyncCoordinator.SyncData();
			LoadSubresourceSignal.RemoveListener(StartAssetLoadRequests);
		}

		void StartAssetLoadRequests()
		{

			// Set before both requests start; each callback decrements it, whichever finishes
			// first.
			RewardViewsToLoad = 2;
			ActiveLoadRequests[0] =
				ResourceInstantiator.InstantiatePrefabAsync<HeroInspectionPanelView>(MINIHEROINSPECTIONPANEL_PREFAB, view =>
			{
				HandleMiniInspectionViewCreated(view, 0);
			});

			ActiveLoadRequests[1] =
				ResourceInstantiator.InstantiatePrefabAsync<HeroInspectionPanelView>(MINIHEROINSPECTIONPANEL_PREFAB, view =>
			{
				HandleMiniInspectionViewCreated(view, 1);
			});
		}

		void HandleMiniInspectionViewCreated(HeroInspectionPanelView view, int index)
		{
			// Clearing the slot marks the request as finished so OnRemove will not cancel it.
			ActiveLoadRequests[index] = null;
			AttachedInspectionPanelViews[index] = view;
			view.SetInspectedHero(RewardHeroIds[index]);
			view.PlayFrameRevealAnimation();
			view.ShowLinkText();
			view.SetFocusedPanel(true);
			view.AudioAuxType = SoundManager.AudioAuxType.Inspector;

			if (HeroRewardChoiceConfig.IsFTUE)
			{
				view.ShowFTUEText();
			}

			// The lambda captures index, so each panel opens the overlay on its own hero.
			view.TappedSignal.AddListener(() => {
				HandleRewardTapped(index);
			});

			// Gives the panel the attach point's layer, then parents it while keeping its local
			// transform values rather than its world position.
			UIUtilities.SetLayerRecursively(view.gameObject, OptionViews[index].RewardAttachPoint.layer);
			view.transform.SetParent(OptionViews[index].RewardAttachPoint.transform, false);

			RewardViewsToLoad--;
			if(RewardViewsToLoad == 0)
			{
				CanClaim = true;
				HeroRewardChoiceLoadedSignal.Dispatch();
			}
		}

		void HandleRewardTapped(int index)
		{
			// The overlay always lists both options and starts on the tapped one; tapping the
			// second panel passes index 1.
			ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
			{
				ItemsToBeViewed = new List<InspectionItem>
				{
					new InspectionItem(RewardHeroIds[0]),
					new InspectionItem(RewardHeroIds[1]),
				},
				InitiallyViewedItemIndex = index,
				Wrapping = false,
				LockUnownedHeroes = false,
				AllowHeroPurchase = false
			});
		}

		void HandleStartSignalDispatched()
		{
			View.PlayIntroAnimation();
		}

		void HandleReward1ChooseButtonClick()
		{
			Claim(0);
		}

		void HandleReward2ChooseButtonClick()
		{
			Claim(1);
		}

		void Claim(int rewardPosition)
		{
			// Blocks claims made before both panels load, and any second claim.
			if(!CanClaim) { return; }

			ScreenLoader.DisableInteractionOnTopScreen();

			ClaimedOption = rewardPosition;
			CanClaim = false;

			AddHeroesToLocalPlayerInventorySignal.Dispatch(new List<string> { RewardHeroIds[rewardPosition] });
			// The callback stores the card id to count map that the card loading in
			// HandleSelectedAnimationDidFinish reads, so it must have run by then.
			AddUnownedInitialCardsForHeroSignal.Dispatch(RewardHeroIds[rewardPosition], newCards => AddedInitialCards = newCards);
			// The narration command builds its prefab path from a config's SelectedHeroId.
			HeroRewardChoiceConfig.SelectedHeroId = RewardHeroIds[rewardPosition];

			if (rewardPosition == 0)
			{
				View.PlayLeftSelectedAnimation();
			}else{
				View.PlayRightSelectedAnimation();
			}

			// Tags the user with the config's completion tag and saves, recording the claim.
			UserService.Tag(HeroRewardChoiceConfig.CompletionTag, 1);
			UserService.Save();
		}

		/// <summary>
		/// Runs after the left or right selected animation and starts the two-page card loading
		/// chain with the first color.
		/// </summary>
		void HandleSelectedAnimationDidFinish()
		{
			AttachedInspectionPanelViews[ClaimedOption].PlayFrameHideTextAnimation();
			FindAndStoreHeroColors();
			LoadCardsForColor(View.CollectCardsView1.HeroColor, OnLoadColor1CardsComplete);
		}

		void FindAndStoreHeroColors()
		{
			string claimedOptionHeroId = RewardHeroIds[ClaimedOption];
			HeroConfig heroConfig = HeroDataService.GetHero(claimedOptionHeroId);
			// The hero must yield at least two colors: index 0 feeds page one and index 1 feeds
			// page two.
			List<CardColor> colors = CardColorUtils.GetColors(heroConfig.Colors);
			View.CollectCardsView1.HeroColor = colors[0];
			View.CollectCardsView2.HeroColor = colors[1];
			View.SetFaction(heroConfig.Faction);
		}

		/// <summary>
		/// Builds a flat id list with one entry per copy of each added card whose color matches.
		/// For example, {101: 2, 205: 1} with only 101 matching gives [101, 101]. The views are
		/// created under the card anchor and passed to onComplete.
		/// </summary>
		void LoadCardsForColor(CardColor heroColor, Action<Dictionary<int, CardView>> onComplete)
		{
			List<int> cardIdList = new List<int>();
			foreach (var initialCardEntry in AddedInitialCards)
			{
				int key = initialCardEntry.Key;
				int value = initialCardEntry.Value;

				if (CardDataProvider.GetCardData(key).Color == heroColor)
				{
					for (int i = 0; i < value; i++)
					{
						cardIdList.Add(key);
					}
				}
			}

			CardViewFactory.CreateCardViews(cardIdList, onComplete, View.CardAnchor.gameObject);
		}

		/// <summary>
		/// Color pages load one after the other: page two starts only after page one's views are
		/// added.
		/// </summary>
		void OnLoadColor1CardsComplete(Dictionary<int, CardView> cardViews)
		{
			AddCardsToViewFromDictionary(View.CollectCardsView1, cardViews);
			LoadCardsForColor(View.CollectCardsView2.HeroColor, OnLoadColor2CardsComplete);
		}

		void OnLoadColor2CardsComplete(Dictionary<int, CardView> cardViews)
		{
			AddCardsToViewFromDictionary(View.CollectCardsView2, cardViews);
			ShuffleCardsIn();
		}

		/// <summary>
		/// Each created view is added to the page's card list and shown in hand; the dictionary
		/// keys are ignored.
		/// </summary>
		void AddCardsToViewFromDictionary(NewHeroColorCollectCardView view, Dictionary<int, CardView> cardViews)
		{
			foreach (KeyValuePair<int, CardView> kvp in cardViews)
			{
				view.Cards.Add(kvp.Value);
				kvp.Value.ShowInHand();
			}
		}

		void ShuffleCardsIn()
		{
			// Shows page one's color and count before the intro; page two's text is set in
			// CollectPage1CardsComplete.
			View.SetCardsCollectedText(View.CollectCardsView1.HeroColor, View.CollectCardsView1.Cards.Count, LocalizationMapper);
			View.PlayCollectIntro();
		}

		/// <summary>
		/// An empty first page skips straight to page two. Otherwise the grid arrange leads,
		/// through OnArrangeInGridCompleteSignal, to CollectCards and then to
		/// CollectPage1CardsComplete.
		/// </summary>
		void HandleCollectIntroFinished()
		{
			if (View.CollectCardsView1.Cards.Count > 0)
			{
				View.CollectCardsView1.ArrangeInGrid();
			}
			else
			{
				CollectPage1CardsComplete();
			}
		}

		void StartCollectingCards()
		{
			View.CollectCardsView1.CollectCards();
		}

		void CollectPage1CardsComplete()
		{
			// An empty second page goes straight to the outro. Otherwise its grid arrange triggers
			// its CollectCards and then HandleAllCardsCollected.
			if (View.CollectCardsView2.Cards.Count > 0)
			{
				View.SetCardsCollectedText(View.CollectCardsView2.HeroColor, View.CollectCardsView2.Cards.Count, LocalizationMapper);
				View.CollectCardsView2.ArrangeInGrid();
			}
			else
			{
				HandleAllCardsCollected();
			}
		}

		void HandleAllCardsCollected()
		{
			View.PlayCollectOutro();
		}

		/// <summary>
		/// Runs when the collect outro finishes; dispatching complete with the config ends the
		/// flow.
		/// </summary>
		void TransitionToNextScreen()
		{
			HeroRewardChoiceCompleteSignal.Dispatch(HeroRewardChoiceConfig);
		}

		/// <summary>
		/// Wires the view's finish signals into the step chain: selected animation, card loading,
		/// intro, page one arrange and collect, page two arrange and collect, outro, completion.
		/// </summary>
		void SetupListeners()
		{
			HeroRewardChoiceStartSignal.AddListener(HandleStartSignalDispatched);
			View.SelectionMadeAnimationDidFinishSignal.AddListener(HandleSelectedAnimationDidFinish);
			View.RewardOption1.RewardChooseButtonClickedSignal.AddListener(HandleReward1ChooseButtonClick);
			View.RewardOption2.RewardChooseButtonClickedSignal.AddListener(HandleReward2ChooseButtonClick);
			View.CollectIntroFinishSignal.AddListener(HandleCollectIntroFinished);
			View.CollectOutroFinishSignal.AddListener(TransitionToNextScreen);
			View.CollectCardsView1.OnArrangeInGridCompleteSignal.AddListener(StartCollectingCards);
			View.CollectCardsView1.OnMoveToCollectionCompleteSignal.AddListener(CollectPage1CardsComplete);
			View.CollectCardsView2.OnMoveToCollectionCompleteSignal.AddListener(HandleAllCardsCollected);
			View.CollectCardsView2.OnArrangeInGridCompleteSignal.AddListener(View.CollectCardsView2.CollectCards);
		}

		/// <summary>
		/// Matches SetupListeners one for one, so no handler stays on the view's signals after
		/// removal.
		/// </summary>
		void RemoveListeners()
		{
			HeroRewardChoiceStartSignal.RemoveListener(HandleStartSignalDispatched);
			View.SelectionMadeAnimationDidFinishSignal.RemoveListener(HandleSelectedAnimationDidFinish);
			View.RewardOption1.RewardChooseButtonClickedSignal.RemoveListener(HandleReward1ChooseButtonClick);
			View.RewardOption2.RewardChooseButtonClickedSignal.RemoveListener(HandleReward2ChooseButtonClick);
			View.CollectIntroFinishSignal.RemoveListener(HandleCollectIntroFinished);
			View.CollectOutroFinishSignal.RemoveListener(TransitionToNextScreen);
			View.CollectCardsView1.OnArrangeInGridCompleteSignal.RemoveListener(StartCollectingCards);
			View.CollectCardsView1.OnMoveToCollectionCompleteSignal.RemoveListener(CollectPage1CardsComplete);
			View.CollectCardsView2.OnMoveToCollectionCompleteSignal.RemoveListener(HandleAllCardsCollected);
			View.CollectCardsView2.OnArrangeInGridCompleteSignal.RemoveListener(View.CollectCardsView2.CollectCards);
		}
	}
}
