/*
 * Fills a card frame view from its configuration by forwarding to the configuration's Apply.
 */
using UnityEngine;
using BravoNor.Game;

namespace BravoNor.UI
{
    public class FancyPanelCollectionCardFrameAdapter : ViewDataAdapter<CollectionCardFrameView, CollectionCardFrameViewConfiguration>
    {
        /// <summary>
        /// ref passes the struct without copying it.
        /// </summary>
        public void Apply(CollectionCardFrameView view, ref CollectionCardFrameViewConfiguration data)
        {
            data.Apply(view);
        }
    }
}
