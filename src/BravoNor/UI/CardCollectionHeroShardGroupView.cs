/*
 * Lets a FancyPanelView of hero shard widgets take part in a Unity layout. After Awake caches the
 * panel view and the LayoutElement, Start registers this object as the panel's change listener.
 * Each size change then copies the panel's layout height into both the minimum and the preferred
 * height. Item add, find and remove calls go straight to the panel view, and availability changes
 * are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI {
  [RequireComponent(typeof(FancyPanelView), typeof(LayoutElement))]
  public class CardCollectionHeroShardGroupView : MonoBehaviour, FancyPanelItemChangeListener, FancyPanelItemHolder {
    public FancyHeroShardWidgetView HeroShardPrefab;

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

    public void ObjectAvailabilityChanged(FancyPanelItem item, bool newAvailability) {}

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
