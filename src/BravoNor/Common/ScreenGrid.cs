/*
 * Screen stack organised as a list of layers, each itself a stack of ScreenRequests: the last
 * request in a layer is its visible screen, and the last layer is the top. Pushes add to the top
 * layer or open a new one. Pops remove either the top layer's visible screen or a screen found by
 * name, searching from the top down. Every removal deletes the layer if it leaves it empty, and
 * the pop methods report what changed in a ScreenPopResult.
 */
using System.Collections;
using System.Collections.Generic;

namespace BravoNor.Common
{
    /// <summary>
    /// A default value (null screen, index 0, all flags false) is what the pops return when nothing
    /// was removed.
    /// </summary>
    public struct ScreenPopResult
    {
        public ScreenRequest PoppedScreen;
        public int LayerIndex;
        public bool WasLayerRemoved;
        public bool WasRemovedScreenHidden;

        public override string ToString()
        {
            return string.Format("LayerIndex: {0}, PoppedScreen: {1}, WasLayerRemoved: {2}, WasRemovedScreenHidden: {3}",
                LayerIndex, PoppedScreen, WasLayerRemoved, WasRemovedScreenHidden);
        }
    }

    public class ScreenGrid : IEnumerable<ScreenGrid.ScreenLayer>
    {
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public class ScreenLayer
        {
            public readonly List<ScreenRequest> ScreenRequests = new List<ScreenRequest>();
        }

        private readonly List<ScreenLayer> ScreenLayers = new List<ScreenLayer>();

        /// <summary>
        /// Out-of-range indexes, negative or too large, return null instead of throwing.
        /// </summary>
        public ScreenLayer GetLayer(int layerIndex)
        {
            if (layerIndex >= 0 && layerIndex < GetNumberOfActiveLayers())
            {
                return ScreenLayers[layerIndex];
            }
            else
            {
                return null;
            }
        }

        public int GetNumberOfActiveLayers()
        {
            return ScreenLayers.Count;
        }

        public void PushToNewLayer(ScreenRequest screenRequest)
        {
            var newLayer = new ScreenLayer();
            newLayer.ScreenRequests.Add(screenRequest);
            ScreenLayers.Add(newLayer);
        }

        /// <summary>
        /// Leaves LayerIndex at its default 0 and WasRemovedScreenHidden false, since the top
        /// screen is by definition visible.
        /// </summary>
        public ScreenPopResult PopTopScreen()
        {
            var topLayer = GetTopLayer();
            if (topLayer != null)
            {
                return RemoveScreenFromTopLayer(topLayer);
            }
            return new ScreenPopResult();
        }

        private ScreenPopResult RemoveScreenFromTopLayer(ScreenLayer topLayer)
        {
            // Removes the layer's last request, which is the visible one.
            var poppedScreen = GetVisibleScreenOnLayer(topLayer);
            topLayer.ScreenRequests.Remove(poppedScreen);

            var wasLayerRemoved = CleanUpLayer(topLayer);

            return new ScreenPopResult
            {
                PoppedScreen = poppedScreen,
                WasLayerRemoved = wasLayerRemoved,
            };
        }

        private ScreenLayer GetTopLayer()
        {
            if (ScreenLayers.Count == 0)
            {
                return null;
            }
            return ScreenLayers[ScreenLayers.Count - 1];
        }

        /// <summary>
        /// Returns true when the layer was empty and has been removed from the grid.
        /// </summary>
        private bool CleanUpLayer(ScreenLayer screenLayer)
        {
            if (screenLayer.ScreenRequests.Count == 0)
            {
                ScreenLayers.Remove(screenLayer);
                return true;
            }

            return false;
        }

        public ScreenRequest GetTopScreen()
        {
            ScreenLayer topLayer = GetTopLayer();
            return GetVisibleScreenOnLayer(topLayer);
        }

        /// <summary>
        /// Indexes at or past the layer count return null.
        /// </summary>
        public ScreenRequest GetVisibleScreenOnLayer(int layerIndex)
        {
            if (ScreenLayers.Count <= layerIndex)
            {
                return null;
            }
            ScreenLayer layerCandidate = ScreenLayers[layerIndex];
            return GetVisibleScreenOnLayer(layerCandidate);
        }

        private ScreenRequest GetVisibleScreenOnLayer(ScreenLayer screenLayer)
        {
            if (screenLayer != null && screenLayer.ScreenRequests.Count > 0)
            {
                return screenLayer.ScreenRequests[screenLayer.ScreenRequests.Count - 1];
            }

            return null;
        }

        /// <summary>
        /// On an empty grid this opens the first layer.
        /// </summary>
        public void PushToTopLayer(ScreenRequest screenRequest)
        {
            var topLayer = GetTopLayer();
            if (topLayer != null)
            {
                topLayer.ScreenRequests.Add(screenRequest);
            }
            else
            {
                PushToNewLayer(screenRequest);
            }
        }

        /// <summary>
        /// Searches bottom layer first and returns the first request whose Name matches.
        /// </summary>
        public virtual ScreenRequest FindScreen(string screenName)
        {
            for (int i = 0; i < ScreenLayers.Count; ++i)
            {
                ScreenLayer screenLayer = ScreenLayers[i];
                ScreenRequest screenFound = screenLayer.ScreenRequests.Find(s => s.Name == screenName);
                if (screenFound != null)
                {
                    return screenFound;
                }

            }

            return null;
        }

        /// <summary>
        /// Example: for layers [0: {A, B}, 1: {A}], popping "A" searches from the top, removes it
        /// from layer 1, deletes that now-empty layer, and returns LayerIndex 1, WasLayerRemoved
        /// true and WasRemovedScreenHidden false.
        /// </summary>
        public ScreenPopResult PopScreenByName(string screenName)
        {
            var screenPopResult = new ScreenPopResult();

            for (int i = ScreenLayers.Count - 1; i >= 0; --i)
            {
                ScreenLayer screenLayer = ScreenLayers[i];
                ScreenRequest screenFound = screenLayer.ScreenRequests.Find(s => s.Name == screenName);
                if (screenFound != null)
                {
                    screenPopResult = RemoveScreenFromLayer(screenFound, screenLayer);
                    // RemoveScreenFromLayer leaves these two fields at their defaults, so they are
                    // filled in here.
                    screenPopResult.PoppedScreen = screenFound;
                    screenPopResult.LayerIndex = i;
                    break;
                }
            }

            return screenPopResult;
        }

        private ScreenPopResult RemoveScreenFromLayer(ScreenRequest screen, ScreenLayer screenLayer)
        {
            // Visibility must be read before removal, since afterwards the last request has
            // changed.
            bool isScreenVisible = screen == GetVisibleScreenOnLayer(screenLayer);
            // Removes every request on this layer that has the same Name, not only the one found.
            screenLayer.ScreenRequests.RemoveAll(s => s.Name == screen.Name);

            var wasLayerRemoved = CleanUpLayer(screenLayer);

            return new ScreenPopResult
            {
                WasRemovedScreenHidden = !isScreenVisible,
                WasLayerRemoved = wasLayerRemoved,
            };
        }

        /// <summary>
        /// Yields layers bottom to top; List's enumerator throws if the grid is pushed or popped
        /// during enumeration.
        /// </summary>
        public IEnumerator<ScreenLayer> GetEnumerator()
        {
            return ScreenLayers.GetEnumerator();
        }
    }
}
