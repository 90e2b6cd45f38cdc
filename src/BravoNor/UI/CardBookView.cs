/*
 * Keeps a pool of card views, deals them onto pages and shows one page at a time with left and
 * right arrows. Adding or sorting changes only the pool until BuildPages deals every card again in
 * pool order. The active page index lives in CardBookViewMediator: this view dispatches signals
 * for paging, rebuilds, resets and jumps, and the mediator answers by calling SetActivePage.
 * SetActivePage hides every page, clamps the index and sets the arrows.
 */
using System;
using System.Collections.Generic;
using BravoNor.Game;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI {
  [RequireComponent(typeof(RectTransform))]
  public class CardBookView : View {
    /// <summary>
    /// Grid and scaling settings are copied into a page only when AddPage creates it, so later
    /// changes take effect at the next BuildPages.
    /// </summary>
    public int PageRows;
    public int PageColumns;
    public bool AutoScalePageElements;
    public bool PreserveAspectRatio;
    public Vector2 ElementScaleOverride;
    public Vector2 ElementPadding;

    public GameObject LeftArrow;
    public GameObject RightArrow;
    public Transform OffscreenPageAttachPoint;

    public Signal PageLeftSignal = new Signal();
    public Signal PageRightSignal = new Signal();
    public Signal PagesRebuiltSignal = new Signal();
    public Signal<int> PageToSignal = new Signal<int>();
    public Signal ResetSignal = new Signal();

    private RectTransform PageBounds;
    private readonly List<CardView> Cards = new List<CardView>();
    private readonly List<CardPageLayout> Pages = new List<CardPageLayout>();

    protected override void Awake() {
      PageBounds = GetComponent<RectTransform>();
    }

    public void OnPageLeft() {
      PageLeftSignal.Dispatch();
    }

    public void OnPageRight() {
      PageRightSignal.Dispatch();
    }

    // Clear all cards and pages currently held.
    public void Clear() {
      Cards.Clear();
      Pages.Clear();
    }

    // Add the given card to the book. If the card is already held, this does
    // nothing.
    public void AddCard(CardView card) {
      if (!Cards.Contains(card)) {
        Cards.Add(card);
      }
    }

    /// <summary>
    /// Cards.Remove does nothing if the card is absent. The card is taken off the page that holds
    /// it.
    /// </summary>
    public void RemoveCard(CardView card) {
      Cards.Remove(card);

      foreach (CardPageLayout getFromPage in Pages) {
        if (getFromPage.HasCard(card)) {
          getFromPage.RemoveCard(card);
          // BuildPages places each pooled card once, so the first page holding it is the only one.
          break;
        }
      }
    }

    public int GetPageCount() {
      return Pages.Count;
    }

    public CardView GetFirstOverlappingCard(Vector2 position) {
      // Searches in pool order, which SortCards controls, and returns null when no card overlaps.
      foreach (CardView card in Cards) {
        if (card.Overlaps(position)) {
          return card;
        }
      }
      return null;
    }

    // Sort the cards based on some criteria.
    public void SortCards(Comparison<CardView> sorter) {
      Cards.Sort(sorter);
    }

    // Given the current pool of cards, build the pages.
    public void BuildPages() {
      // Old pages are dropped and every card is dealt again in pool order, so the last page fills
      // before another is opened.
      Pages.Clear();
      foreach (CardView card in Cards) {
        CardPageLayout openPage = GetOpenPage();
        openPage.AddCard(card);
      }
      // Layout runs only after all cards are assigned, and the signal fires last so listeners read
      // the final page count; with no cards there are no pages.
      foreach (CardPageLayout cardPage in Pages) {
        cardPage.LayoutPage();
      }
      PagesRebuiltSignal.Dispatch();
    }

    public void SetActivePage(int index) {
      // Handle No Pages
      HidePages();
      if (GetPageCount() < 1) {
        SetPageArrows(false, false);
        return;
      }

      // Clamp
      if (index >= GetPageCount()) {
        index = GetPageCount() - 1;
      }
      if (index < 0) {
        index = 0;
      }

      Pages[index].SetVisible(true);
      Pages[index].LayoutPage();
      bool canPageLeft = index > 0;
      bool canPageRight = index < GetPageCount() - 1;
      SetPageArrows(canPageLeft, canPageRight);
    }

    private void HidePages() {
      foreach (CardPageLayout cardPage in Pages) {
        cardPage.SetVisible(false);
      }
    }

    private void SetPageArrows(bool canPageLeft, bool canPageRight) {
      LeftArrow.SetActive(canPageLeft);
      RightArrow.SetActive(canPageRight);
    }

    private CardPageLayout GetOpenPage() {
      int lastIndex = Pages.Count - 1;
      if (lastIndex < 0 || Pages[lastIndex].Full) {
        return AddPage();
      } else {
        return Pages[lastIndex];
      }
    }

    // Create a new page and add it to the page pool.
    private CardPageLayout AddPage() {
      CardPageLayout cardPage = new CardPageLayout {
        AutoScale = AutoScalePageElements,
        PreserveAspect = PreserveAspectRatio,
        Rows = PageRows,
        Columns = PageColumns,
        PageBounds = PageBounds,
        HidePoint = OffscreenPageAttachPoint,
        Padding = ElementPadding
      };
      // Runs after the initializer has set every option, so it sees the copied grid settings and
      // bounds.
      cardPage.CalcExtents();
      Pages.Add(cardPage);
      return cardPage;
    }

    public void Reset() {
      // Rebuilding first lets the mediator's reset handler pull its stored index back inside the
      // new page count.
      BuildPages();
      ResetSignal.Dispatch();
    }

    public void PageTo(CardView cardView) {
      // Sends the index of the first page holding the card; a card not yet placed by BuildPages
      // sends nothing.
      for (var i = 0; i < Pages.Count; i++) {
        if (Pages[i].HasCard(cardView)) {
          PageToSignal.Dispatch(i);
          break;
        }
      }
    }
  }
}
