using UnityEngine;

namespace BravoNor.UI {
    /// <summary>
    /// A FancyPanelItem that doesn't do any notifying or any of the tricky bits, and also has no variable height
    /// It's used for static content and layout computation
    /// Derive from it to make a dynamic content one if you only need to do the variable height case and it returns it directly from the transform (else derive from FancyPanelItem)
    /// </summary>
    public class SimpleFancyPanelItem : FancyPanelItem {
        protected readonly RectTransform ItemTransform;
        public SimpleFancyPanelItem(RectTransform itemTransform) {
            ItemTransform = itemTransform;
        }

        public virtual float GetLayoutHeight() {
            // Height is read live from the transform, and no size change is ever reported.
            return ItemTransform.rect.height;
        }
        public RectTransform GetTransformForAttach() {
            return ItemTransform;
        }
        public void OnAddedToPanel() { }
        public void OnRemovedFromPanel() { }
        public virtual void SetContentChangeListener(FancyPanelItemChangeListener changeListener) {
            // We don't notify listeners, so no changes with state that matter to them
            // Good, because size is fixed
        }
        public void OnVisibilityStateChanged(FancyPanelItemVisibility visibleState) {}
        public void OnVisibleAreaChanged(float topVisibleLocation, float bottomVisibleLocation) {}
    }

    /// <summary>
    /// This fancy panel item just has a GameObject that gets attached to a panel we give it and has a size (and that's all)
    /// This one, unlike the super simple case, can collapse to zero height and notifies when it does
    /// </summary>
    public class CollapsibleFancyPanelItem : SimpleFancyPanelItem {
        private bool Collapsed;
        private FancyPanelItemChangeListener ItemChangeListener;
        public CollapsibleFancyPanelItem(RectTransform itemTransform) : base(itemTransform) {
        }

        public override float GetLayoutHeight() {
            if(Collapsed) {
                return 0;
            } else {
                return base.GetLayoutHeight();
            }
        }

        public void SetCollapsed(bool collapsed) {
            if(collapsed != Collapsed) {
                Collapsed = collapsed;
                // The game object is deactivated along with the zero height, so a collapsed item
                // neither draws nor takes space.
                ItemTransform.gameObject.SetActive(!collapsed);
                // An item not yet added to a panel has no listener, so collapsing it before adding
                // is allowed.
                if(ItemChangeListener != null) {
                    ItemChangeListener.SizeChanged(this);
                }
            }
        }
        public override void SetContentChangeListener(FancyPanelItemChangeListener changeListener) {
            ItemChangeListener = changeListener;
        }
    }
    
    // Just a spacer item
    public class FancyPanelSpacerItem : FancyPanelItem {
        private readonly float LayoutHeight;

        public FancyPanelSpacerItem(float layoutHeight) {
            LayoutHeight = layoutHeight;
        }
        
        public float GetLayoutHeight() {
            return LayoutHeight;
        }
        // When we return null, we don't do gameobject attach
        public RectTransform GetTransformForAttach() {
            return null;
        }
        public void OnAddedToPanel() { }
        public void OnRemovedFromPanel() { }
        public void SetContentChangeListener(FancyPanelItemChangeListener changeListener) { }
        public void OnVisibilityStateChanged(FancyPanelItemVisibility visibleState) { }
        public void OnVisibleAreaChanged(float topVisibleLocation, float bottomVisibleLocation) { }
    }
}
