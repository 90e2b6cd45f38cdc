using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.UI {

    public interface FancyPanelLayoutReceiver {

        /*
         * Set the layout offset for a panel item. newLayoutOffset should be specified with positive
         * x and y, and interpreted relative to the top left corner. newLayoutOffset does not
         * provide a z component, but providers are free to provide one on their own, if they know
         * what they're doing.
         *
         * Triggers a layout if the new position results in a change.
         * Returns false if the item handle cannot find the item anymore.
         */
        bool SetLayoutOffset( FancyPanelItemHandle itemHandle, Vector2 newLayoutOffset );
    }
}
