/*
 * Keeps an ordered list of layer objects under this view and moves screens into them, creating
 * layers on demand and announcing each one through OnNewLayerCreatedSignal. A layer index sets the
 * screen's z position to -100 per index and each child canvas's plane distance to 500 minus 100
 * per index. Moving a screen therefore replaces the hundreds part of its plane distances.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class LayersView : strange.extensions.mediation.impl.View
    {
        private const int STARTING_NUM_LAYERS = 3;
        private const int LAYER_Z_DISTANCE = 100;
        private const int CAMERA_POSITION = 500;

        public GameObject LayerObject;
        public Signal<GameObject> OnNewLayerCreatedSignal = new Signal<GameObject>();

        private readonly List<GameObject> Layers = new List<GameObject>();

        /// <summary>
        /// Three layers exist before any screen is added.
        /// </summary>
        protected override void Start()
        {
            for (var i = 0; i < STARTING_NUM_LAYERS; i++)
            {
                CreateLayer();
            }
        }

        private void CreateLayer()
        {
            var layer = Instantiate(LayerObject);
            // The count is read before the add, giving Layer0, Layer1 and so on.
            layer.name = "Layer" + Layers.Count;
            layer.transform.SetParent(this.transform, false);
            Layers.Add(layer);

            OnNewLayerCreatedSignal.Dispatch(layer);
        }

        public void AddScreenToLayer(GameObject screen, int layer)
        {
            // Example: asking for layer 5 when three layers exist creates Layer3, Layer4 and
            // Layer5 first.
            while (layer >= Layers.Count)
            {
                this.CreateLayer();
            }

            // A screen already under the target layer is left as is, alpha included.
            if (screen.transform.IsChildOf(Layers[layer].transform))
            {
                return;
            }

            screen.transform.SetParent(Layers[layer].transform);
            SetupScreensLayerSorting(screen, layer);

            var canvasGroup = screen.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                canvasGroup.alpha = 1;
            }
        }

        private static void SetupScreensLayerSorting(GameObject screen, int layer)
        {
            SetZDepth(screen, layer);
            SetupCanvasPlaneDistances(screen, layer);
        }

        private static void SetupCanvasPlaneDistances(GameObject screen, int layer)
        {
            foreach (Canvas canvas in screen.GetComponentsInChildren<Canvas>(true))
            {
                //Remove the old "base" z number and add the new one.
                canvas.planeDistance %= LAYER_Z_DISTANCE;
                // Example: a canvas at 305 (layer 2, offset 5) moved to layer 0 becomes 5 + 500 =
                // 505; offsets of 100 or more are lost to the modulo.
                canvas.planeDistance += GetPlaneDistance(layer);
            }
        }

        private static void SetZDepth(GameObject screen, int layerIndex)
        {
            var screenPosition = screen.transform.position;
            screen.transform.position = new Vector3(screenPosition.x, screenPosition.y, GetLayerZAxis(layerIndex));
        }

        public static int GetPlaneDistance(int layerIndex)
        {
            return GetLayerZAxis(layerIndex) + CAMERA_POSITION;
        }

        private static int GetLayerZAxis(int layerIndex)
        {
            // Layer 2 gives z -200 and plane distance 300.
            return LAYER_Z_DISTANCE * -layerIndex;
        }
    }
}
