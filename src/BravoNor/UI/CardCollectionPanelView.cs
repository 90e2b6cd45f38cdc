/*
 * Drives a scrollable collection panel built on FancyScrollRectView. It appends headers, card
 * groups, spacers and other items as panel children and returns handles for them. Those handles
 * are later used to collapse children or to scroll a child into view with a tween. Scroll starts
 * and taps caught on the scroll rect are forwarded as signals, and interaction can be switched off
 * for the whole canvas group or for the scroll rect alone.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BravoNor.Game;
using strange.extensions.signal.impl;

namespace BravoNor.UI {
  public class CardCollectionPanelView : MonoBehaviour {
    public FancyScrollRectView FancyScrollRect;
    public CanvasGroup CanvasGroup;
    public int GutterHeight;

    public LeanTweenType FocusTweenType;
    public float FocusTweenTime;
    public float ChildVisibilityBuffer;

    public GameObject SecretWallnut;

    public Signal OnUserScrolledPanel = new Signal();
    public Signal OnFocusScrollStarted = new Signal();
    public Signal OnUserTappedOutsidePanel = new Signal();

    /// <summary>
    /// Saved when scroll interaction is disabled, so that enabling it again puts back the
    /// visibility that was in use.
    /// </summary>
    private ScrollRect.ScrollbarVisibility PreviousScrollbarVisibility;
    /// <summary>
    /// Kept so OnDestroy can cancel a running focus tween, and cleared when the tween finishes.
    /// </summary>
    private FancyScrollRectFocusTweener ActiveTween;

    public void Awake() {
      // The catcher is added at runtime to the scroll rect's object; its pointer data is dropped
      // and only parameterless signals go out.
      ScrollerInteractionCatcher catcher = FancyScrollRect.gameObject.AddComponent<ScrollerInteractionCatcher>();
      catcher.OnScrollBegin.AddListener(HandleUserStartedScrolling);
      catcher.OnTapped.AddListener(HandleUserTappedOutsidePanel);
    }

    private void HandleUserStartedScrolling(PointerEventData obj) {
      OnUserScrolledPanel.Dispatch();
    }

    private void HandleUserTappedOutsidePanel(PointerEventData obj) {
      OnUserTappedOutsidePanel.Dispatch();
    }

    public void OnDestroy() {
      EndScrollerTween();
    }

    public void SetInteractionEnabled(bool isEnabled) {
      CanvasGroup.interactable = isEnabled;
    }

    public void SetScrollRectInteractionEnabled(bool isEnabled) {
      FancyScrollRect.SetUserInteractionEnabled(isEnabled);
      if (FancyScrollRect.ScrollRect.verticalScrollbar != null) {
        if (!isEnabled) {
          // Disabling forces Permanent visibility and hides the scrollbar, and enabling restores
          // the saved value, which comes from the last disabling call.
          PreviousScrollbarVisibility = FancyScrollRect.ScrollRect.verticalScrollbarVisibility;
          FancyScrollRect.ScrollRect.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.Permanent;
        } else {
          FancyScrollRect.ScrollRect.verticalScrollbarVisibility = PreviousScrollbarVisibility;
        }
        FancyScrollRect.ScrollRect.verticalScrollbar.gameObject.SetActive(isEnabled);
      }
    }

    public void SetSecretWallnut(bool isVisible) {
      if (SecretWallnut != null) {
        SecretWallnut.gameObject.SetActive(isVisible);
      }
    }

    // Panel item creation and management methods.

    public void AddBottomGutter() {
      AddEmptySpace(GutterHeight);
    }

    public CardGroupView AddCardGroup(CollectionCardFrameViewPool cardPool, int columns, int columnSpacing, int rowSpacing) {
      // Each column is the content width divided by columns; for example, content 600 wide with 4
      // columns gives 150 per column.
      var cardGroupView = CardGroupView.CreateCardGroupView(this, cardPool, columns, FancyScrollRect.ScrollRect.content.rect.width / columns, columnSpacing, rowSpacing, false);
      FancyScrollRect.AddPanel(cardGroupView.FancyPanel);
      return cardGroupView;
    }

    // Children are children of the FancyPanel within the FancyScrollRectView.
    public FancyPanelItemHandle AddHeader(GameObject headerObject) {
      // Headers and simple children are wrapped as collapsible items so that SetChildActive can
      // hide them later.
      return AddChild(new CollapsibleFancyPanelItem(headerObject.transform as RectTransform));
    }

    public FancyPanelItemHandle AddSimpleChild(GameObject child) {
      return AddChild(new CollapsibleFancyPanelItem(child.transform as RectTransform));
    }

    public FancyPanelItemHandle AddChild(FancyPanelItem newChild) {
      return FancyScrollRect.AddItem(newChild);
    }

    public FancyPanelItemHandle AddChild(FancyPanel panelChild) {
      return FancyScrollRect.AddPanel(panelChild);
    }

    public void SetChildActive(FancyPanelItemHandle child, bool isActive) {
      FancyPanelItem childItem = FancyScrollRect.FindItem(child);
      // Only collapsible items respond; other children stay as they are.
      if (childItem is CollapsibleFancyPanelItem collapsibleItem) {
        collapsibleItem.SetCollapsed(!isActive);
      }
    }

    public void AddEmptySpace(int height) {
      AddChild(new FancyPanelSpacerItem(height));
    }

    public ScrollRectUtils.ScrollDir NeedsToScrollToFocusOnChildElement(FancyPanelItemHandle childItem, float topBuffer, float bottomBuffer) {
      float _;
      // Only the direction is wanted, so the scroll target is discarded.
      return FancyScrollRect.GetScrollDirAndTargetToSeeChild(childItem, topBuffer, bottomBuffer, out _);
    }

    /// Scrolls to an element in the View.
    public void FocusOnChildElement(FancyPanelItemHandle childItem, float topBuffer, float bottomBuffer) {
      // Each call starts a fresh tween toward the child and stores it in ActiveTween.
      ActiveTween = FancyScrollRectFocusTweener.CreateOrReplace(FancyScrollRect);
      ActiveTween.SetParameters(childItem, topBuffer, bottomBuffer, FocusTweenTime, FocusTweenType);
      ActiveTween.StartTween(OnScrollerTweenDone);
    }

    private void EndScrollerTween() {
      if (ActiveTween != null) {
        ActiveTween.Cancel();
        ActiveTween = null;
      }
    }

    private void OnScrollerTweenDone() {
      ActiveTween = null;
    }

    // Temporary element ordering hacks

    public void ReverseRenderOrder() {
      FancyScrollRect.ReverseRenderOrder();
    }

    // Debugging helpers

    public void ForceLayout() {
      FancyScrollRect.SizeChanged(null);
    }
  }
}
