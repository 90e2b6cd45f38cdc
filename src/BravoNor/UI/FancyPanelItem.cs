using JetBrains.Annotations;
using BravoNor.Engine.Data;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.UI {

    /// <summary>
    /// An item that a scrolling panel lays out; the panel reports visibility so the item can skip
    /// work while off screen.
    /// </summary>
    public interface FancyPanelItem {

        /// <summary>
        /// The item reports size and availability changes through this listener so the panel can
        /// lay out again.
        /// </summary>
        void SetContentChangeListener( FancyPanelItemChangeListener changeListener );

        /// <summary>
        /// Height the layout provider uses when stacking this item.
        /// </summary>
        float GetLayoutHeight();

        void OnAddedToPanel();

        void OnVisibilityStateChanged( FancyPanelItemVisibility visibleState );

        /// <summary>
        /// Visible bounds in panel space, so an item taller than the viewport can render only the
        /// part shown.
        /// </summary>
        void OnVisibleAreaChanged( float topVisibleLocation, float bottomVisibleLocation );

        void OnRemovedFromPanel();

        // The API for messing with the game object's transform can be complex,
        // so the item can specify what part of itself should actually be moved
        // around in the panel.
        RectTransform GetTransformForAttach();
    }
}
