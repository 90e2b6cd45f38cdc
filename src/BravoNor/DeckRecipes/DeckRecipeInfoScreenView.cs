/*
 * Presents the deck recipe info screen and passes its button presses on. Setters write the name,
 * description and progress labels, the pack image, the locked hero icon and the buy button text
 * from inspector-assigned references, and most do nothing when their reference is unassigned. Each
 * button handler only dispatches its matching public Signal, so any response lives with the
 * listeners. The SetState methods switch between five display states: they first turn off every
 * state-only object list, then turn on the chosen list and resize the content panel.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Utilities;
using BravoNor.UI;
using BravoNor.Inventory;
using BravoNor.HeroSelect;
using BravoNor.Game;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.DeckRecipes
{
	public class DeckRecipeInfoScreenView : ScreenView<DeckRecipeInfoScreenContext>
	{
		[Header("Required Prefabs")]
		public DeckRecipeListHeaderView GroupHeader;
		public FancyDeckWidgetAssets FancyDeckWidgetAssets;
		public HeroIconResourceConfig HeroIconResourceConfig;
		public CollectionCardFrameView CardFramePrefab;

		[Header("Configuration")]
		public int CardColumns;
		public List<DeckEditorCardSorter.SortInstruction> CardSortOrder = new List<DeckEditorCardSorter.SortInstruction>();
		public string SilverPackOfferId;
		/// <summary>
		/// Heights used by SetContentPanelExtended: the extended height in the Ftue and
		/// pack-opening states, the normal height in the hero-unowned, incomplete and complete
		/// states.
		/// </summary>
		public float NormalContentPanelHeight;
		public float ExtendedContentPanelHeight;

		[Header("Text")]
		public string OwnedCardsHeaderLocKey;
		public string OwnedCardsHeaderAllOwnedLocKey;
		public bool ShowAcquisitionMethodsInUnownedHeader;
		public string UnownedCardsPrefixLocKey;
		public string UnownedCardsBoosterAcquisitionLocKey;
		public string UnownedCardsCraftingAcquisitionLocKey;
		public string UnownedCardsPremiumIconString;
		public string UnownedCardsSilverIconString;
		public string UnlockMessageLocKey;
		public string FindHeroLocKey;
		public string IncompleteProgressBarLocKey;
		public string CompleteProgressBarLocKey;
		public string MiniStoreTitleLocKey;

		[Header("Plumbing")]
		public FancyDeckWidgetView RecipeWidgetView;
		public LocalizedTextSetter RecipeNameLabel;
		public LocalizedTextSetter RecipeDescriptionLabel;
		public LocalizedTextSetter RecipeProgressBarLabel;
		public FancyScrollRectView CardScrollRect;
		public Image PackImage;
		public Transform UnusedObjectAttachPoint;
		public Image LockedHeroImage;
		public TextMeshProUGUI BuyDeckButtonText;
		public HeroesButton BuyPacksButton;
		public RectTransform ContentPanelTransform;
		/// <summary>
		/// Deactivated by HideObjectsForFtueMode, which skips null entries and does not turn them
		/// back on.
		/// </summary>
		public List<GameObject> GameObjectsToHideInFtueMode = new List<GameObject>();

		/// <summary>
		/// Every entry in these lists must be assigned, because SetAllGameObjectsActive calls
		/// SetActive on each one without a null check; only a null list as a whole is skipped.
		/// </summary>
		public List<GameObject> OnlyShowWhenInFtue;
		public List<GameObject> OnlyShowWhenInPackOpening;
		public List<GameObject> OnlyShowWhenHeroUnowned;
		public List<GameObject> OnlyShowWhenRecipeIncomplete;
		public List<GameObject> OnlyShowWhenRecipeComplete;

		/// <summary>
		/// Each of these is dispatched with no arguments by its matching Signal…Tapped method.
		/// </summary>
		public Signal BuyPackButtonTappedSignal = new Signal();
		public Signal BuyRemainingCardsTappedSignal = new Signal();
		public Signal CreateCustomDeckTappedSignal = new Signal();
		public Signal BackButtonTappedSignal = new Signal();
		public Signal UnownedHeroIconTappedSignal = new Signal();
		public Signal PlayNowTappedSignal = new Signal();

		public void SetNameLabel(string recipeNameLocKey)
		{
			if(RecipeNameLabel != null)
			{
				RecipeNameLabel.SetKey(recipeNameLocKey);
			}
		}

		public void SetDescriptionLabel(string recipeDescriptionLocKey)
		{
			if(RecipeDescriptionLabel != null)
			{
				RecipeDescriptionLabel.SetKey(recipeDescriptionLocKey);
			}
		}

		public void SetProgressLabel(string progressBarLabel)
		{
			if(RecipeProgressBarLabel != null)
			{
				RecipeProgressBarLabel.SetText(progressBarLabel);
			}
		}

		public void HidePackImage() 
		{
			if(PackImage != null)
			{
				// Hides the image by making it fully transparent while its object stays active;
				// ShowPackImage sets white again so the new sprite shows untinted.
				PackImage.color = Color.clear;
			}
		}

		public void ShowPackImage(Sprite packSprite)
		{
			if(PackImage != null)
			{
				PackImage.sprite = packSprite;
				PackImage.color = Color.white;
			}
		}

		public void SetBuyDeckButtonText(string buyButtonText)
		{
			if(BuyDeckButtonText != null)
			{
				BuyDeckButtonText.text = buyButtonText;
			}
		}

		public void SignalBuyPackButtonTapped()
		{
			BuyPackButtonTappedSignal.Dispatch();
		}

		public void SignalBuyRemainingCardsTapped()
		{
			BuyRemainingCardsTappedSignal.Dispatch();
		}
		
		public void SignalCreateCustomDeckTapped()
		{
			CreateCustomDeckTappedSignal.Dispatch();
		}

		public void SignalBackButtonTapped()
		{
			BackButtonTappedSignal.Dispatch();
		}

		public void SignalUnownedHeroIconTapped()
		{
			UnownedHeroIconTappedSignal.Dispatch();
		}

		public void SignalPlayNowTapped()
		{
			PlayNowTappedSignal.Dispatch();
		}

		public void HideObjectsForFtueMode()
		{
			foreach(var gobj in GameObjectsToHideInFtueMode)
			{
				if(gobj != null)
				{
					gobj.SetActive(false);
				}
			}
		}

		public void SetLockedHeroIcon(string heroId)
		{
			if(LockedHeroImage != null && HeroIconResourceConfig != null)
			{
				// The hero id indexes HeroIconResourceConfig to get the sprite; if either
				// reference is unassigned, nothing changes.
				LockedHeroImage.sprite = HeroIconResourceConfig[heroId];
			}
		}

		public void SetStateFtue()
		{
			// Deactivation runs first so that an object listed in both another state and this one
			// ends up active.
			SetAllStatesInactive();
			SetAllGameObjectsActive(OnlyShowWhenInFtue, true);
			SetContentPanelExtended(true);
		}

		public void SetStatePackOpening()
		{
			SetAllStatesInactive();
			SetAllGameObjectsActive(OnlyShowWhenInPackOpening, true);
			SetContentPanelExtended(true);
		}

		public void SetStateHeroUnowned()
		{
			SetAllStatesInactive();
			SetAllGameObjectsActive(OnlyShowWhenHeroUnowned, true);
			SetContentPanelExtended(false);
		}

		public void SetStateIncomplete()
		{
			SetAllStatesInactive();
			SetAllGameObjectsActive(OnlyShowWhenRecipeIncomplete, true);
			SetContentPanelExtended(false);
		}

		public void SetStateComplete()
		{
			SetAllStatesInactive();
			SetAllGameObjectsActive(OnlyShowWhenRecipeComplete, true);
			SetContentPanelExtended(false);
		}

		public void SetBuyPacksDisabled(bool disableButton)
		{
			// Unlike the other setters, there is no unassigned check here, so BuyPacksButton must
			// be set before this is called.
			BuyPacksButton.interactable = !disableButton;
		}

		public void SetContentPanelExtended(bool useExtended)
		{
			if(ContentPanelTransform != null)
			{
				// Keeps the current width and changes only the height; for example, useExtended
				// true with ExtendedContentPanelHeight 900 gives (current width, 900).
				ContentPanelTransform.sizeDelta = new Vector2(ContentPanelTransform.sizeDelta.x, useExtended ? ExtendedContentPanelHeight : NormalContentPanelHeight);
			}
		}

		void SetAllStatesInactive()
		{
			SetAllGameObjectsActive(OnlyShowWhenInFtue, false);
			SetAllGameObjectsActive(OnlyShowWhenHeroUnowned, false);
			SetAllGameObjectsActive(OnlyShowWhenRecipeComplete, false);
			SetAllGameObjectsActive(OnlyShowWhenRecipeIncomplete, false);
			SetAllGameObjectsActive(OnlyShowWhenInPackOpening, false);
		}

		void SetAllGameObjectsActive(IEnumerable<GameObject> gobjs, bool newActive)
		{
			if(gobjs != null)
			{
				foreach(var gobj in gobjs)
				{
					gobj.SetActive(newActive);
				}
			}
		}
	}
}
