/*
 * Runs the pack-opening panel's three reward slots: it listens to the view's signals, loads one
 * card or hero inspection panel prefab for each slot asynchronously, and attaches each loaded
 * panel to its slot's reward view. A slot's load is counted as finished only when its panel
 * reports an attached avatar. When all three have reported, the callback passed with the create
 * request is invoked. Taps then move each slot from unrevealed, to revealing, to inspectable.
 * Three shared counters track loads, taps and finished reveals, and OnRemove cancels any prefab
 * loads still pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using BravoNor.CardInspection;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.PackOpening
{
	/// <summary>
	/// Mediator between PackOpeningPanelView and the loading, localization, sound and
	/// inspection-overlay services; it holds no reward data of its own and reads
	/// View.DisplayedRewards by slot index.
	/// </summary>
	public class PackOpeningPanelViewMediator : Mediator
	{
		[Inject]
		public PackOpeningPanelView View { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		[Inject]
		public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

		[Inject]
		public GenericSoundSignal GenericSoundSignal { private get; set; }

		private const string MINIINSPECTIONPANEL_PREFAB = "Prefabs/UI/MiniInspectionPanel";
		private const string HEROINSPECTIONPANEL_PREFAB = "Prefabs/UI/MiniHeroPackOpeningInspectionPanel";

		private const string NEW_KEY   = "NEW_CONTENT";
		private const string RARE_KEY  = "RARE";
		private const string DUPE_KEY  = "SECOND_COPY";

		private const string PACK_SPIN_SOUND = "Play_PackOpening_PackSpin";
		private const string PACK_OPEN_SOUND = "Play_PackOpening_PackOpen";

		/// <summary>
		/// Stored by StartRewardLoadingTasks and invoked by HandleLoadingTaskComplete once
		/// RemainingLoadingTasks drops to zero.
		/// </summary>
		private Action OnRewardLoadingComplete;
		/// <summary>
		/// Starts at 3 for a batch; a non-zero value when a new batch starts throws, which prevents
		/// two batches from overlapping.
		/// </summary>
		private int RemainingLoadingTasks;
		/// <summary>
		/// Decremented on the first tap of each unrevealed slot; at zero the view is told that all
		/// rewards were tapped.
		/// </summary>
		private int RemainingRewardsToTap;
		/// <summary>
		/// Decremented when a slot's reveal animation ends; at zero the view is told that all
		/// rewards are revealed.
		/// </summary>
		private int RemainingRewardsToFullyReveal;

		/// <summary>
		/// Collects every prefab load started, so OnRemove can cancel them together.
		/// </summary>
		private readonly MultipleUnityResourceLoadRequest ActiveLoadRequests = new MultipleUnityResourceLoadRequest();

		public override void OnRegister()
		{
			View.CreateDisplayedRewardsRequestedSignal.AddListener(HandleCreateDisplayedRewardsRequested);
			View.DestroyDisplayedRewardsRequestedSignal.AddListener(HandleDestroyDisplayedRewardsRequested);
			View.SpinSignal.AddListener(PlayPackOpeningSound);
			View.SetFocusSignal.AddListener(HandleSetFocus);
		}

		public override void OnRemove()
		{
			View.CreateDisplayedRewardsRequestedSignal.RemoveListener(HandleCreateDisplayedRewardsRequested);
			View.DestroyDisplayedRewardsRequestedSignal.RemoveListener(HandleDestroyDisplayedRewardsRequested);
			View.SpinSignal.RemoveListener(PlayPackOpeningSound);
			View.SetFocusSignal.RemoveListener(HandleSetFocus);
			ActiveLoadRequests.Cancel();
		}

		/// <summary>
		/// Focus is applied to all three slots; slots with no reward view are skipped.
		/// </summary>
		private void HandleSetFocus(bool inFocus)
		{
			HandleSetFocusInLocation(PackOpeningPanelView.RewardLocation.Left, inFocus);
			HandleSetFocusInLocation(PackOpeningPanelView.RewardLocation.Right, inFocus);
			HandleSetFocusInLocation(PackOpeningPanelView.RewardLocation.Top, inFocus);
		}

		private void HandleSetFocusInLocation(PackOpeningPanelView.RewardLocation location, bool inFocus)
		{
			var rewardView = View.GetRewardView(location);
			if (rewardView != null)
			{
				rewardView.SetFocusOnAttachedObject(inFocus);
			}
		}
		
		private void PlayPackOpeningSound()
		{
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(PACK_SPIN_SOUND));
		}

		private void PlayPackBurstSound()
		{
			GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(PACK_OPEN_SOUND));
		}

		private void HandleCreateDisplayedRewardsRequested(Action onCompletion)
		{
			// Must run before the loop, because the loop fetches each slot's reward view and
			// subscribes to it without a null check.
			View.CreateRewardViews();

			// Each reward view gets a targeted tapped listener
			for (int i = 0; i < 3; i++)
			{
				// Declared inside the loop so each tap lambda captures its own slot rather than a
				// shared loop variable.
				PackOpeningPanelView.RewardLocation location = (PackOpeningPanelView.RewardLocation)i;
				var rewardView = View.GetRewardView(location);
				rewardView.RewardTappedSignal.AddListener(() => HandleRewardTapped(location));
				RemainingRewardsToTap++;
				RemainingRewardsToFullyReveal++;
			}

			StartRewardLoadingTasks(View.DisplayedRewards, onCompletion);
		}

		private void StartRewardLoadingTasks(List<PackOpeningScreenConfig.PackRewardDisplay> rewards, Action onComplete)
		{
			// The slot mapping casts indices 0 to 2 to RewardLocation, so any other count is
			// rejected before any load starts.
			if (rewards.Count != 3)
			{
				throw new Exception("PackOpeningPanelView can only accept exactly three rewards, was passed list with " +
				rewards.Count + " instead");
			}

			if (RemainingLoadingTasks != 0)
			{
				throw new Exception("PackOpeningPanelView is attempting to start reward loading while there are still pending load tasks");
			}

			// The count and callback are set before any request starts, so a load that completes
			// immediately still decrements a correct count.
			RemainingLoadingTasks = rewards.Count;
			OnRewardLoadingComplete = onComplete;

			for (int i = 0; i < rewards.Count; i++)
			{
				var reward = rewards[i];

				ResourceLoadRequest request;
				// The reward's list index becomes its slot, so rewards[i] always lands in the
				// location whose enum value is i.
				PackOpeningPanelView.RewardLocation viewLocation = (PackOpeningPanelView.RewardLocation)i;
				// Only CARD and HERO have inspection prefabs; any other inventory type throws.
				switch (reward.Type)
				{
					case BravoNor.Engine.Data.InventoryType.CARD:
                        request = ResourceInstantiator.InstantiatePrefabAsync<CardInspectionPanelView>(MINIINSPECTIONPANEL_PREFAB, (CardInspectionPanelView view) =>
						{
							HandleMiniInspectionViewCreated(viewLocation, reward, view);
						});
						break;
					case BravoNor.Engine.Data.InventoryType.HERO:
						request = ResourceInstantiator.InstantiatePrefabAsync<HeroInspectionPanelView>(HEROINSPECTIONPANEL_PREFAB, (HeroInspectionPanelView view) =>
						{
							HandleMiniHeroInspectionViewCreated(viewLocation, reward, view);
						});
						break;
					default:
						throw new ArgumentOutOfRangeException("rewards", "unsupported enum value");
				}
				ActiveLoadRequests.AddRequest(request);
			}
		}

		private void HandleMiniInspectionViewCreated(PackOpeningPanelView.RewardLocation location,
		                                             PackOpeningScreenConfig.PackRewardDisplay reward,
		                                             CardInspectionPanelView view)
		{
			// Completion for this slot is counted when this signal fires, not when the prefab
			// finishes instantiating.
			view.AttachedCardChangedSignal.AddListener(attachedObj => {
				HandleMiniInspectionViewAvatarAttached(location, attachedObj);
			});
			// Card asset ids must be numeric; Int32.Parse throws FormatException otherwise.
			view.SetInspectedCard(Int32.Parse(reward.AssetId));
			view.GetComponent<Animator>().SetTrigger("UnrevealedTrigger");
			view.SetFocusedPanel(false);
			view.PlayEnterAnimationImmediately = true;
			view.AudioAuxType = SoundManager.AudioAuxType.PackOpening;
			PackRewardView rewardView = View.GetRewardView(location);
			// Taps on the inspection panel are forwarded to the slot's reward view, which raises
			// the RewardTappedSignal subscribed in HandleCreateDisplayedRewardsRequested.
			view.TappedSignal.AddListener(rewardView.OnRewardTapped);

			PrepareAndAttachRewardView(location, reward, view);
		}

		private void HandleMiniHeroInspectionViewCreated(PackOpeningPanelView.RewardLocation location,
		                                             PackOpeningScreenConfig.PackRewardDisplay reward,
		                                             HeroInspectionPanelView view)
		{
			view.AttachedHeroChangedSignal.AddListener(attachedObj => {
				HandleMiniInspectionViewAvatarAttached(location, attachedObj);
			});
			// Unlike cards, hero ids are passed through as strings.
			view.SetInspectedHero(reward.AssetId);
			view.GetComponent<Animator>().SetTrigger("UnrevealedTrigger");
			view.SetFocusedPanel(false);
			view.AudioAuxType = SoundManager.AudioAuxType.PackOpening;
			PackRewardView rewardView = View.GetRewardView(location);
			view.TappedSignal.AddListener(rewardView.OnRewardTapped);

			PrepareAndAttachRewardView(location, reward, view);
		}

		/// <summary>
		/// Called once per slot by the attach signal. It dims the avatar, matches its layer to the
		/// slot, hands the dimmer to the reward view, then counts the slot's load as complete.
		/// </summary>
		private void HandleMiniInspectionViewAvatarAttached(PackOpeningPanelView.RewardLocation location, GameObject attachedObj)
		{
			// A Dimmer is reused if the avatar already has one, so repeated attachments do not
			// stack components.
			var dimmer = attachedObj.GetComponent<Dimmer>();
			if (dimmer == null)
			{
				dimmer = attachedObj.AddComponent<Dimmer>();
			}
			dimmer.ScrapeRenderers();
			// DimTime is zeroed before SetTarget(.1f) is applied.
			dimmer.DimTime = 0;
			dimmer.SetTarget(.1f);
			PackRewardView rewardView = View.GetRewardView(location);
			UIUtilities.SetLayerRecursively(attachedObj, rewardView.gameObject.layer);
			rewardView.SetControlledDimmer(dimmer);

			HandleLoadingTaskComplete();
		}

		private void PrepareAndAttachRewardView(
			PackOpeningPanelView.RewardLocation location,
		    PackOpeningScreenConfig.PackRewardDisplay reward, RewardInspectionView obj)
		{
			PackRewardView view = View.GetRewardView(location);
			view.SetAttachedRewardViewObject(obj);
			// The banner starts hidden; the Set calls below only choose its type and text, and
			// DisplayRequestedBannerType shows it after the reveal.
			view.HideBanner();
			view.SetRarity(reward.Rarity);
			// None takes no text; the other three banner types get localized strings.
			switch (reward.Banner)
			{
				case PackOpeningScreenConfig.PackRewardDisplay.BannerType.None:
					view.SetBannerTypeNone();
					break;
				case PackOpeningScreenConfig.PackRewardDisplay.BannerType.New:
					view.SetBannerTypeNew(LocalizationMapper.TranslateString(NEW_KEY));
					break;
				case PackOpeningScreenConfig.PackRewardDisplay.BannerType.Rare:
					view.SetBannerTypeRare(LocalizationMapper.TranslateString(RARE_KEY));
					break;
				case PackOpeningScreenConfig.PackRewardDisplay.BannerType.Dupe:
					view.SetBannerTypeDupe(LocalizationMapper.TranslateString(DUPE_KEY));
					break;
			}
		}

		private void HandleLoadingTaskComplete()
		{
			// Invokes the stored callback exactly when the third load of the batch completes.
			RemainingLoadingTasks--;
			if (RemainingLoadingTasks == 0)
			{
				OnRewardLoadingComplete();
			}
		}

		/// <summary>
		/// Removes only the attached inspection objects; the slot reward views themselves stay, and
		/// missing slots are skipped.
		/// </summary>
		private void HandleDestroyDisplayedRewardsRequested()
		{
			DestroyDisplayedReward(PackOpeningPanelView.RewardLocation.Top);
			DestroyDisplayedReward(PackOpeningPanelView.RewardLocation.Left);
			DestroyDisplayedReward(PackOpeningPanelView.RewardLocation.Right);
		}

		private void DestroyDisplayedReward(PackOpeningPanelView.RewardLocation rewardLocation)
		{
			PackRewardView view = View.GetRewardView(rewardLocation);
			if (view != null)
			{
				view.DestroyAttachedRewardViewObject();
			}
		}

		/// <summary>
		/// Each slot moves through three states. A first tap on an unrevealed slot starts the
		/// reveal. Taps during the reveal animation (Revealed true, CanInspect false) do nothing.
		/// Taps after the reveal open the inspection overlay.
		/// </summary>
		private void HandleRewardTapped(PackOpeningPanelView.RewardLocation location)
		{
			PackRewardView tappedView = View.GetRewardView(location);

			if (tappedView.CanInspect)
			{
				CardInspectionOverlayConfig config = GetCardInspectionConfigForLocation(location);
				// The overlay is dispatched only if at least one slot is inspectable.
				if (config.ItemsToBeViewed.Count > 0)
				{
					ShowCardInspectionOverlaySignal.Dispatch(config);
				}
			}
			else if (!tappedView.Revealed)
			{
				StartReveal(location);

				RemainingRewardsToTap--;
				if (RemainingRewardsToTap == 0)
				{
					View.OnAllRewardsTapped();
				}
			}
		}

		/// <summary>
		/// Lists every inspectable slot in slot order and starts the overlay on the tapped one. For
		/// example, if slots 0 and 2 are inspectable and slot 2 is tapped, the items are [slot 0,
		/// slot 2] and InitiallyViewedItemIndex is 1.
		/// </summary>
		private CardInspectionOverlayConfig GetCardInspectionConfigForLocation(
			PackOpeningPanelView.RewardLocation location)
		{
			CardInspectionOverlayConfig config = new CardInspectionOverlayConfig {
				Wrapping = false
			};

			for (int i = 0; i < 3; i++)
			{
				PackRewardView tappedView = View.GetRewardView((PackOpeningPanelView.RewardLocation)i);
				PackOpeningScreenConfig.PackRewardDisplay displayedConfig = View.DisplayedRewards[i];
				if (tappedView.CanInspect && displayedConfig.Type == BravoNor.Engine.Data.InventoryType.CARD)
				{
					config.ItemsToBeViewed.Add(new InspectionItem(Int32.Parse(displayedConfig.AssetId)));
					if ((int)location == i)
					{
						config.InitiallyViewedItemIndex = config.ItemsToBeViewed.Count - 1;
					}
				}

				// Heroes take the same path as cards but are built from the string id instead of a
				// parsed integer.
				if (tappedView.CanInspect && displayedConfig.Type == BravoNor.Engine.Data.InventoryType.HERO)
				{
                    config.ItemsToBeViewed.Add(new InspectionItem(displayedConfig.AssetId));
                    if ((int)location == i)
                    {
                        config.InitiallyViewedItemIndex = config.ItemsToBeViewed.Count - 1;
                    }
				}
            }

			return config;
		}

		/// <summary>
		/// Flags the slot as revealed before the animation runs, so repeated taps cannot start a
		/// second reveal or decrement RemainingRewardsToTap twice.
		/// </summary>
		private void StartReveal(PackOpeningPanelView.RewardLocation location)
		{
			PackRewardView view = View.GetRewardView(location);
			PackOpeningScreenConfig.PackRewardDisplay reward = View.DisplayedRewards[(int)location];
			view.SetFocusOnAttachedObject(true);
			view.Revealed = true;
			// When the animation ends, the slot is counted as fully revealed, made inspectable,
			// and its banner is shown, in that order.
			view.PlayReveal(reward.Rarity, () => {
				HandlePackRevealComplete(location);
				view.CanInspect = true;

				view.DisplayRequestedBannerType();
			});
		}

		/// <summary>
		/// Plays the attached panel's own reveal and then updates the count of slots still to
		/// finish revealing.
		/// </summary>
		private void HandlePackRevealComplete(PackOpeningPanelView.RewardLocation location)
		{
			PackRewardView view = View.GetRewardView(location);
			view.PlayRevealOnAttachedObject();
			RemainingRewardsToFullyReveal--;

			if (RemainingRewardsToFullyReveal == 0)
			{
				View.OnAllRewardsRevealed();
			}
		}
	}

	/// <summary>
	/// Input for a pack-opening screen: the packs with their rewards, recipe progress changes, a
	/// completion callback and display flags.
	/// </summary>
	public struct PackOpeningScreenConfig
	{
		public List<PackAndRewards> Packs;
		public List<RecipeProgression> RecipeProgressions;
		public Action OnComplete;
		public bool ShowAsOverlay;
		public bool InFtueMode;

		/// <summary>
		/// Display data for one reward slot. Type selects the prefab, AssetId identifies the item
		/// (numeric for cards), and Banner and Rarity drive the slot visuals.
		/// </summary>
		public class PackRewardDisplay
		{
			public enum BannerType
			{
				None,
				New,
				Rare,
				Dupe
			}

			public BravoNor.Engine.Data.InventoryType Type;
			/// <summary>
			/// Defaults to 1 when no quantity is assigned.
			/// </summary>
			public int Quantity = 1;
			public RarityValue Rarity;
			public BannerType Banner;
			public string AssetId;
		}

		public class PackAndRewards
		{
			public string PackArtAsset;
			public string PackId;
			/// <summary>
			/// Initialized empty, so a pack with no rewards has a list with Count 0 rather than
			/// null.
			/// </summary>
			public List<PackRewardDisplay> Rewards = new List<PackRewardDisplay>();
		}

		public class RecipeProgression
		{
			public string RecipeId;

			/// <summary>
			/// The original and final amounts hold progress before and after the pack; the
			/// locked-state pair does the same for locking.
			/// </summary>
			public int OriginalProgressionAmount;
			public int FinalProgressionAmount;

			public bool OriginalLockedState;
			public bool FinalLockedState;

			public bool Completed;

			public Dictionary<int, int> FakePlayerInventory;
		}
	}
}
