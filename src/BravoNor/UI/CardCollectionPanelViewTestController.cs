/*
 * Builds a test collection panel from actions that can be called from the editor: adding headers,
 * card groups filled with random card configurations, and hero groups with icons. Each card's
 * handle is kept in a list and mapped to the group that owns it. The focus actions can then pick
 * the first, middle or last card and send it through the same tap handling as a real tap.
 * Scrolling the panel collapses every group's button underlays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace BravoNor.UI {
  public class CardCollectionPanelViewTestController : MonoBehaviour {
    public CardCollectionPanelView TestPanel;
    public GameObject CardPrefab;
    public GameObject HeaderPrefab;
    public GameObject UnusedCardViewHolder;
    public CardCollectionHeroGroupView HeroGroupPrefab;

    public List<CollectionCardFrameViewConfiguration> CardConfigurations = new List<CollectionCardFrameViewConfiguration>();

    public int GroupColumnCount;
    public int GroupColumnSpacing;
    public int GroupRowSpacing;

    public float CardFocusTopBufferFraction = 0.05f;
    public float CardFocusBottomBufferFraction = 0.95f;

    /// <summary>
    /// Picks a random entry of CardConfigurations for each added card, so the list must not be
    /// empty.
    /// </summary>
    private readonly System.Random Rando = new System.Random();
    private CollectionCardFrameViewPool CardPool;
    private readonly List<CardGroupView> CardGroups = new List<CardGroupView>();
    private readonly List<FancyPanelItemHandle> CardHandles = new List<FancyPanelItemHandle>();
    private readonly Dictionary<FancyPanelItemHandle, CardGroupView> CardHandleToOwningGroup = new Dictionary<FancyPanelItemHandle, CardGroupView>();
    private CardCollectionHeroGroupItem LastAddedHeroGroupView = null;

    public void Awake() {
      TestPanel.OnUserScrolledPanel.AddListener(OnUserScrolledPanel);
      // One pool is shared by every group this controller creates.
      CardPool = new CollectionCardFrameViewPool(CardPrefab, UnusedCardViewHolder);
    }

    public void AddGroup() {
      CardGroupView cardGroupView = TestPanel.AddCardGroup(CardPool, GroupColumnCount, GroupColumnSpacing, GroupRowSpacing);
      CardGroups.Add(cardGroupView);
      cardGroupView.OnCardTapped.AddListener(HandleCardTapped);
    }

    public void AddCard() {
      // Cards always go to the most recently added group, and one is created if none exists.
      if (CardGroups.Count == 0) {
        AddGroup();
      }

      CardGroupView cardGroupView = CardGroups[CardGroups.Count - 1];
      FancyPanelItemHandle cardHandle = cardGroupView.AddCard(CardConfigurations[Rando.Next(CardConfigurations.Count)], 0);
      CardHandleToOwningGroup[cardHandle] = cardGroupView;
      CardHandles.Add(cardHandle);
    }

    public void AddHeader() {
      GameObject headerObject = Instantiate(HeaderPrefab);
      TestPanel.AddHeader(headerObject);

      CardCollectionHeaderView view = headerObject.GetComponent<CardCollectionHeaderView>();
      if (view != null) {
        view.SetHeader("Header");
      }
    }

    public void Add40CardBlock() {
      AddHeader();
      AddGroup();
      for (var i = 0; i < 40; ++i) {
        AddCard();
      }
    }

    /// <summary>
    /// Three header and group blocks of 40, 60 and 80 cards, 180 cards in all.
    /// </summary>
    public void AddWorstCaseScenario() {
      AddHeader();
      AddGroup();
      for (var i = 0; i < 40; ++i) {
        AddCard();
      }
      AddHeader();
      AddGroup();
      for (var i = 0; i < 60; ++i) {
        AddCard();
      }
      AddHeader();
      AddGroup();
      for (var i = 0; i < 80; ++i) {
        AddCard();
      }
    }

    public void AddHeroGroup() {
      var view = Instantiate(HeroGroupPrefab);
      var group = new CardCollectionHeroGroupItem(view);
      TestPanel.AddChild(group);
      // AddHero adds icons only to this most recent group and does nothing before one exists.
      LastAddedHeroGroupView = group;
    }

    public void AddHero() {
      if (LastAddedHeroGroupView == null) { return; }
      var heroIcon = LastAddedHeroGroupView.AddNewHeroIcon();
      heroIcon.SnapShow();
    }

    // Focus and utility methods

    public void FocusOnFirstCard() {
      // Each focus action needs at least one added card; with 5 cards the middle one is index 5/2
      // = 2.
      HandleCardTapped(CardHandles[0]);
    }

    public void FocusOnMiddleCard() {
      HandleCardTapped(CardHandles[CardHandles.Count / 2]);
    }

    public void FocusOnLastCard() {
      HandleCardTapped(CardHandles[CardHandles.Count - 1]);
    }

    private void FocusOnCard(FancyPanelItemHandle cardHandle) {
      // Buffers are fractions of 50: the defaults 0.05 and 0.95 give 2.5 and 47.5.
      TestPanel.FocusOnChildElement(cardHandle, 50 * CardFocusTopBufferFraction, 50 * CardFocusBottomBufferFraction);
    }

    private void OnUserScrolledPanel() {
      CollapseAllButtonUnderlays();
    }

    private void CollapseAllButtonUnderlays() {
      foreach (CardGroupView cardGroupView in CardGroups) {
        cardGroupView.CollapseAllButtonUnderlays();
      }
    }

    private void HandleCardTapped(FancyPanelItemHandle cardHandle) {
      // Throws if the handle was not added through AddCard, since only those handles are mapped.
      CardGroupView owningGroup = CardHandleToOwningGroup[cardHandle];
      HandleCardTapped(owningGroup, cardHandle);
    }

    private void HandleCardTapped(CardGroupView owningGroup, FancyPanelItemHandle cardHandle) {
      // If the button underlay is visible, then we don't want to do anything.
      // Another card button was tapped, so we should collapse and exit.
      CollectionCardFrameView cardFrameView = owningGroup.GetCardFrameView(cardHandle);
      // A handle the group cannot resolve gives a null frame view, which counts as no underlay, so
      // that card is still popped and focused.
      var theWasAlreadyShowingButtonUnderlayElsewhere = cardFrameView == null ? false : cardFrameView.GetButtonUnderlayVisibility();

      // The bounce plays for any resolved card, including one whose underlay is showing, before
      // the early return.
      if (cardFrameView != null) {
        cardFrameView.AnimLittleBounce();
      }
      if (theWasAlreadyShowingButtonUnderlayElsewhere) {
        return;
      }

      owningGroup.PopCardToFront(cardHandle);
      FocusOnCard(cardHandle);
    }
  }
}
