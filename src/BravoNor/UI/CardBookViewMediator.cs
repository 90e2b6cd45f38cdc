using System;
using strange.extensions.mediation.impl;

namespace BravoNor.UI {
  /// <summary>
  /// Holds the active page index for a CardBookView and turns its signals into SetActivePage calls.
  /// </summary>
  public class CardBookViewMediator : Mediator {
    [Inject] public CardBookView View { private get; set; }

    private int ActivePageIndex = 0;

    public override void OnRegister() {
      View.PageLeftSignal.AddListener(OnPageLeft);
      View.PageRightSignal.AddListener(OnPageRight);
      View.PagesRebuiltSignal.AddListener(OnPagesRebuilt);
      View.ResetSignal.AddListener(OnReset);
      View.PageToSignal.AddListener(OnPageTo);
    }

    /// <summary>
    /// The same handlers are removed here as OnRegister adds, so a removed view keeps no listeners
    /// pointing at this mediator.
    /// </summary>
    public override void OnRemove() {
      View.PageLeftSignal.RemoveListener(OnPageLeft);
      View.PageRightSignal.RemoveListener(OnPageRight);
      View.PagesRebuiltSignal.RemoveListener(OnPagesRebuilt);
      View.ResetSignal.RemoveListener(OnReset);
      View.PageToSignal.RemoveListener(OnPageTo);
    }

    private void OnPagesRebuilt() {
      // This pulls the index back when a rebuild produces fewer pages, and never below the first
      // page; with zero pages SetActivePage returns early.
      ActivePageIndex = Math.Max(0, Math.Min(View.GetPageCount() - 1, ActivePageIndex));
      View.SetActivePage(ActivePageIndex);
    }

    private void OnPageRight() {
      // The view clamps the page it shows, and the stored index is clamped here as well.
      ActivePageIndex = Math.Min(ActivePageIndex + 1, View.GetPageCount() - 1);
      View.SetActivePage(ActivePageIndex);
    }

    private void OnPageLeft() {
      ActivePageIndex = Math.Max(ActivePageIndex - 1, 0);
      View.SetActivePage(ActivePageIndex);
    }

    private void OnPageTo(int index) {
      ActivePageIndex = index;
      View.SetActivePage(index);
    }

    private void OnReset() {
      if (View.GetPageCount() <= ActivePageIndex) {
        ActivePageIndex = View.GetPageCount() - 1;
      }
      View.SetActivePage(ActivePageIndex);
    }
  }
}
