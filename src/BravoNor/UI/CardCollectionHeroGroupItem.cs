/*
 * Adapts a hero group view into a panel item. Its height is the view's total row height, and
 * adding an icon through it tells the change listener so the panel can resize. Apart from the
 * attach transform, the panel lifecycle callbacks do nothing.
 */
using UnityEngine;

namespace BravoNor.UI {
  public class CardCollectionHeroGroupItem : FancyPanelItem {
    private readonly CardCollectionHeroGroupView CardCollectionHeroGroupView;
    private FancyPanelItemChangeListener ChangeListener;

    public CardCollectionHeroGroupItem(CardCollectionHeroGroupView view) {
      CardCollectionHeroGroupView = view;
    }

    public void SetContentChangeListener(FancyPanelItemChangeListener changeListener) {
      ChangeListener = changeListener;
    }

    public float GetLayoutHeight() {
      return CardCollectionHeroGroupView.GetHeight();
    }

    public CardCollectionHeroIconView AddNewHeroIcon() {
      var icon = CardCollectionHeroGroupView.AddNewHeroIconToOpenRow();
      // SetContentChangeListener must have been called before the first icon is added.
      ChangeListener.SizeChanged(this);
      return icon;
    }

    public void OnAddedToPanel() {}
    public void OnVisibilityStateChanged(FancyPanelItemVisibility visibleState) {}
    public void OnVisibleAreaChanged(float topVisibleLocation, float bottomVisibleLocation) {}
    public void OnRemovedFromPanel() {}
    public RectTransform GetTransformForAttach() {
      return (RectTransform) CardCollectionHeroGroupView.transform;
    }
  }
}
