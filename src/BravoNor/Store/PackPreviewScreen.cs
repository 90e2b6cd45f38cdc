/*
 * Unity screen that instantiates the pack preview view under an attach point and reports dismissal
 * through a signal. Its context carries the pack IDs to preview.
 */
using System.Collections.Generic;
using BravoNor.UI;
using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Store
{
    public class PackPreviewScreen : ScreenView<PackPreviewScreenContext>
    {
        public PackPreviewScreenView PackPreviewScreenPrefab;
        public RectTransform PackPreviewAttachPoint;
        public GenericAnimatedScreenView EntranceAnimation;
        public Signal OnDismissedSignal = new Signal();
        
        public PackPreviewScreenView InstantiatePackPreviewScreen()
        {
            var screenView = Instantiate(PackPreviewScreenPrefab);
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // attach point instead of preserving its world placement.
            screenView.transform.SetParent(PackPreviewAttachPoint, false);
            return screenView;
        }

        public void Dismiss()
        {
            // The mediator subscribes once to this signal and then plays the slide-out before
            // popping the screen.
            OnDismissedSignal.Dispatch();
        }

    }

    public class PackPreviewScreenContext
    {
        public List<string> PackIds = new List<string>();
    }
}
