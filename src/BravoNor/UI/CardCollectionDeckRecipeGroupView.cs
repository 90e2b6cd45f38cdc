/*
 * Wraps a FancyPanelView so a group of panel items can sit inside an ordinary Unity layout. Awake
 * caches both components, and Start then registers this object as the panel's change listener. On
 * each item size change it copies the panel's layout height into the LayoutElement's minimum and
 * preferred height, so parent layouts reserve the whole panel. The holder methods pass adding,
 * finding and removing items straight to the panel view, and availability changes are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI {
  [RequireComponent(typeof(FancyPanelView), typeof(LayoutElement))]
  public class CardCollectionDeckRecipeGroupView : MonoBehaviour, FancyPanelItemChangeListener, FancyPanelItemHolder {
    public FancyDeckWidgetView DeckWidgetPrefab;
    public FancyDeckWidgetAssets DeckWidgetAssets;

    private FancyPanelView FancyPanelView;
    private LayoutElement LayoutElement;

    public void Awake() {
      LayoutElement = GetComponent<LayoutElement>();
      FancyPanelView = GetComponent<FancyPanelView>();
    }

    public void Start() {
      FancyPanelView.SetContentChangeListener(this);
    }

    public void SizeChanged(FancyPanelItem item) {
      float newHeight = FancyPanelView.GetLayoutHeight();
      LayoutElement.minHeight = newHeight;
      LayoutElement.preferredHeight = newHeight;
    }

    // FancyPanelItemHolder method implementations

    public FancyPanel GetFancyPanel() {
      return FancyPanelView.GetFancyPanel();
    }

    public void ObjectAvailabilityChanged(FancyPanelItem item, bool newAvailability) {
    }

    public FancyPanelItemHandle AddItem(FancyPanelItem item) {
      return FancyPanelView.AddItem(item);
    }

    public FancyPanelItem FindItem(FancyPanelItemHandle itemHandle) {
      return FancyPanelView.FindItem(itemHandle);
    }

    public void RemoveItem(FancyPanelItemHandle itemHandle) {
      FancyPanelView.RemoveItem(itemHandle);
    }
  }
}
