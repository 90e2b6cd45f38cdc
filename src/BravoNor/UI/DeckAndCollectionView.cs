using UnityEngine;

namespace BravoNor.UI
{
	/// <summary>
	/// Lays out two scrolling panels, the deck above and the collection below, with a splitter
	/// between them that can be moved to make room for a focused card.
	/// </summary>
	public class DeckAndCollectionView : BravoNor.DeckEditor.CardScreenPanelManager
	{
		#region Unity Editor Fields / Properties

		[SerializeField]
		public RectTransform DeckHolder;

		[SerializeField]
		public RectTransform CollectionHolder;

		[SerializeField]
		public int DeckPanelTopPadding;

		[SerializeField]
		public float SplitterAdjustmentTime;

		// Localization key for the "Cards you own" label
		[SerializeField]
		public string CardsYouOwnLocalizationKey;

		// Localization key for the "Cards to find" label
		[SerializeField]
		public string CardsToFindLocalizationKey;

		[SerializeField]
		public GameObject FinishForMeButtonHolder;

		[SerializeField]
		public UnityEngine.UI.Button FinishForMeButton;

		[SerializeField]
		public GameObject EmptyDeckMessageHolder;

		[SerializeField]
		public ResizablePanelSplitter CollectionSplitter;

		#endregion

		#region Private Members
		private CardCollectionPanelView DeckPanel;
		private CardCollectionPanelView CollectionPanel;
		private CardCollectionHeaderView CollectionHeader;
		private CardCollectionHeaderView UnownedCardsHeader;
		private FancyPanelItemHandle EmptyDeckMessageHandle;
		private FancyPanelItemHandle FinishForMeButtonHandle;
		#endregion

		public override void SetupView(CollectionCardFrameViewPool cardViewPool)
		{
			// Deck goes on top
			DeckPanel = AddCardCollectionPanel(DeckHolder);
			// The top padding comes first so it stays above the empty-deck message and the deck
			// cards.
			DeckPanel.AddEmptySpace(DeckPanelTopPadding);
			EmptyDeckMessageHandle = DeckPanel.AddSimpleChild(EmptyDeckMessageHolder);
			var deckGroup = AddCardGroupToPanel(DeckPanel, cardViewPool, BravoNor.DeckEditor.CardLocation.Deck);
			deckGroup.gameObject.AddComponent<BravoNor.Common.AutomationFindable>();
			deckGroup.gameObject.GetComponent<BravoNor.Common.AutomationFindable>().AutomationId = "cardsDeckGroup";
			FinishForMeButtonHandle = DeckPanel.AddSimpleChild(FinishForMeButtonHolder);
			DeckPanel.AddBottomGutter();
			// Called only after every child has been added, so the render order covers the whole
			// deck panel.
			DeckPanel.ReverseRenderOrder();

			// Collection on bottom
			CollectionPanel = AddCardCollectionPanel(CollectionHolder);
			CollectionHeader = CreateHeader(CardsYouOwnLocalizationKey);
			AddHeaderToPanel(CollectionPanel, CollectionHeader, BravoNor.DeckEditor.CardLocation.Owned);
			var ownedGroup = AddCardGroupToPanel(CollectionPanel, cardViewPool, BravoNor.DeckEditor.CardLocation.Owned);
			ownedGroup.gameObject.AddComponent<BravoNor.Common.AutomationFindable>();
			ownedGroup.gameObject.GetComponent<BravoNor.Common.AutomationFindable>().AutomationId = "cardsOwnedGroup";
			// The unowned header and group are added after the owned group, so cards still to find
			// always list below owned cards.
			UnownedCardsHeader = CreateHeader(CardsToFindLocalizationKey);
			AddHeaderToPanel(CollectionPanel, UnownedCardsHeader, BravoNor.DeckEditor.CardLocation.Unowned);
			var unownedGroup = AddCardGroupToPanel(CollectionPanel, cardViewPool, BravoNor.DeckEditor.CardLocation.Unowned);
			unownedGroup.gameObject.AddComponent<BravoNor.Common.AutomationFindable>();
			unownedGroup.gameObject.GetComponent<BravoNor.Common.AutomationFindable>().AutomationId = "cardsNotOwnedGroup";
			CollectionPanel.AddBottomGutter();
			CollectionPanel.ReverseRenderOrder();
		}

		/// <summary>
		/// Returns true only when the splitter had to move to make room; if the card already fits,
		/// nothing changes.
		/// </summary>
		protected override bool OnFocusOnCard(FancyPanelItemHandle cardHandle, bool assumeExpanded)
		{
			bool needsAdjustment = false;

			// Both lookups use the dictionary indexer, so a handle that belongs to no group throws
			// instead of being skipped.
			var cardGroup = CardHandleToOwningGroup[cardHandle];
			var owningPanel = CardGroupToOwningPanel[cardGroup];

			// Get the vertical space of the whole card. Note that we have to get the layout from the panel to account
			// for the vertical scaling of the card when the card is selected
			var panelItem = cardGroup.FancyPanel.GetItem(cardHandle);
			var staticOutputY = panelItem.GetLayoutHeight();

			// Padding on top and bottom is a fraction of the card height
			var topPadding = staticOutputY * CardFocusBufferFraction;
			var bottomPadding = staticOutputY * CardFocusBufferFraction;
			// Worked example: height 200 with buffer fraction 0.1 and expanded fraction 0.5 gives
			// 200 + 20 + 20 + 100 = 340 when expanded, or 240 when not.
			var bottomExtraPadding = assumeExpanded ? staticOutputY * CardFocusExpandedBufferFraction : 0;
			var desiredBannerSpace = staticOutputY + topPadding + bottomPadding + bottomExtraPadding;

			// Deck cards grow the top part of the splitter and collection cards grow the bottom
			// part; the splitter only grows a side, it never shrinks one.
			if (owningPanel == DeckPanel)
			{
				// Focusing on the deck; adjusting the collection if the deck card is too small
				if (CollectionSplitter.GetTopHeight() < desiredBannerSpace)
				{
					CollectionSplitter.LerpTopToSize(desiredBannerSpace, SplitterAdjustmentTime, false);
					needsAdjustment = true;
				}
			}
			else
			{
				// Focusing on the collection; adjust the deck if the card is too small
				if (CollectionSplitter.GetBottomHeight() < desiredBannerSpace)
				{
					CollectionSplitter.LerpBottomToSize(desiredBannerSpace, SplitterAdjustmentTime, false);
					needsAdjustment = true;
				}
			}

			return needsAdjustment;
		}

		/// <summary>
		/// Special mode that stops the scroll rect from clamping to hide animation spillover
		/// </summary>
		public void ForceFullVisibility(bool enableFullVisibility)
		{
			DeckPanel.FancyScrollRect.ForceFullVisibility(enableFullVisibility);
			CollectionPanel.FancyScrollRect.ForceFullVisibility(enableFullVisibility);
		}

		public void SetOwnedCardCount(int count)
		{
			// Don't show a count if there aren't any
			CollectionHeader.SetCount(count > 0 ? count.ToString() : string.Empty);
		}

		public void SetUnownedCardCount(int count)
		{
			// Don't show a count if there aren't any
			UnownedCardsHeader.SetCount(count > 0 ? count.ToString() : string.Empty);
		}

		public void SetEmptyDeckHeaderMessageVisible(bool isVisible)
		{
			DeckPanel.SetChildActive(EmptyDeckMessageHandle, isVisible);
		}

		public void SetFinishForMeButtonVisible(bool isVisible)
		{
			DeckPanel.SetChildActive(FinishForMeButtonHandle, isVisible);
		}
	}
}
