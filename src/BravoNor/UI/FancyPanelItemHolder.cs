/*
 * Adds, finds, and removes panel items by handle, and as a change listener also hears about item
 * size and availability changes.
 */
using JetBrains.Annotations;
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.UI {

    public interface FancyPanelItemHolder : FancyPanelItemChangeListener {

        FancyPanelItemHandle AddItem( FancyPanelItem item );

        FancyPanelItem FindItem( FancyPanelItemHandle itemHandle );

        void RemoveItem( FancyPanelItemHandle itemHandle );
    }
}
