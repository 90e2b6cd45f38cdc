/*
 * Receives notice from panel items when their size or their availability changes.
 */
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.UI {

    public interface FancyPanelItemChangeListener {

        void SizeChanged( FancyPanelItem item );

        void ObjectAvailabilityChanged( FancyPanelItem item, bool newAvailability );
    }
}
