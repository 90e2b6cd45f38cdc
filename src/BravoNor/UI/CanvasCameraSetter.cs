/*
 * Sets a canvas's camera and sorting layer from a chosen CanvasLayer. In Awake, a canvas without a
 * world camera gets the transition camera for ScreenTransition and Camera.main otherwise, plus the
 * matching sorting layer ID. SetLayer can later change the sorting layer without touching the
 * camera.
 */
using UnityEngine;

namespace BravoNor.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasCameraSetter : MonoBehaviour
    {
        //To find these values, open the appropriate Sorting Layers setup in Unity (Edit > Project Settings > Tags & Layers), 
        //find the correct sorting layer's name, type it up here as a const, and find it's ID by inspecting it in the Sorting Layers setup in Unity.
        private const int CANVAS_UI_SCREEN_HUD_SORTING_LAYER_ID = 1126881937;
        private const int CANVAS_UI_MODAL_POPUP_SORTING_LAYER_ID = 1915788571;
        private const int CANVAS_UI_TOP_HUD_SORTING_LAYER_ID = 432873043; 
        private const int CANVAS_UI_PREVIOUSLY_SCREEN_SPACE_LAYER_ID = -1519139019;
        private const int CANVAS_UI_FULL_SCREEN_TRANSITION_LAYER_ID = -1957408721;
        /// <summary>
        /// Zero is the ID Unity gives the built-in Default sorting layer.
        /// </summary>
        private const int CANVAS_UI_DEFAULT_SORTING_LAYER_ID = 0;

        /// <summary>
        /// Compared to camera names exactly, case included.
        /// </summary>
        private const string TRANSITION_CAMERA_NAME = "Transition Camera";
        
        public enum CanvasLayer
        {
            /// <summary>
            /// Maps to the same sorting layer as Default.
            /// </summary>
            UIScreenDeprecatedUseDefault, //deprecated - please use Default
            UIScreenHud,
            UIModalPopup,
            UITopHud,
            Default,
            QuestPopup,
            PreviouslyScreenSpace, //for things that were previously screenspace-overlay and therefore needed to be above everything
            ScreenTransition
        }

        private Canvas Canvas;
        /// <summary>
        /// Inspector-set layer read in Awake; SetLayer overwrites it.
        /// </summary>
        public CanvasLayer Layer = CanvasLayer.Default;

        /// <summary>
        /// A canvas that already has a world camera keeps both its camera and its sorting layer.
        /// The layer is applied here only when a camera is assigned.
        /// </summary>
        public void Awake()
        {
            Canvas = GetComponent<Canvas>();
            if (Canvas.worldCamera == null)
            {
                Canvas.worldCamera = FindCameraForCanvasLayer(Layer);
                ApplyLayerSettings(Layer);
            }
        }

        /// <summary>
        /// Changes only the sorting layer. The camera picked in Awake stays the same.
        /// </summary>
        public void SetLayer(CanvasLayer newLayer)
        {
            Layer = newLayer;
            ApplyLayerSettings(Layer);
        }

        private void ApplyLayerSettings(CanvasLayer layer)
        {
            int sortingLayerId = GetLayerIdForCanvasLayer(layer);
            Canvas.sortingLayerID = sortingLayerId;
        }

        private Camera FindCameraForCanvasLayer(CanvasLayer layer)
        {
            switch (layer)
            {
                case CanvasLayer.ScreenTransition:
                    return FindTransitionCamera();
                default:
                    return Camera.main;
            }
        }

        /// <summary>
        /// Returns the first camera with the transition name from Camera.allCameras, which holds
        /// enabled cameras only. If none is found, it falls back to Camera.main.
        /// </summary>
        private Camera FindTransitionCamera()
        {
            Camera[] cameras = Camera.allCameras;
            foreach (Camera camera in cameras)
            {
                if (camera.name == TRANSITION_CAMERA_NAME)
                {
                    return camera;
                }
            }
            return Camera.main;
        }

        /// <summary>
        /// Reports the sorting layer ID for the current Layer, whether or not it has been applied
        /// to the canvas.
        /// </summary>
        public int GetLayerId()
        {
            return GetLayerIdForCanvasLayer(Layer);
        }

        /// <summary>
        /// QuestPopup shares the modal popup ID, and both the deprecated value and any unlisted
        /// value map to the default ID of 0.
        /// </summary>
        private int GetLayerIdForCanvasLayer(CanvasLayer layer)
        {
            switch (layer)
            {
                case CanvasLayer.UIScreenHud:
                    return CANVAS_UI_SCREEN_HUD_SORTING_LAYER_ID;
                case CanvasLayer.UIModalPopup:
                    return CANVAS_UI_MODAL_POPUP_SORTING_LAYER_ID;
                case CanvasLayer.UITopHud:
                    return CANVAS_UI_TOP_HUD_SORTING_LAYER_ID;
                case CanvasLayer.UIScreenDeprecatedUseDefault:
                case CanvasLayer.Default:
                    return CANVAS_UI_DEFAULT_SORTING_LAYER_ID;
                case CanvasLayer.QuestPopup:
                    return CANVAS_UI_MODAL_POPUP_SORTING_LAYER_ID;

                case CanvasLayer.PreviouslyScreenSpace:
                    return CANVAS_UI_PREVIOUSLY_SCREEN_SPACE_LAYER_ID;
                case CanvasLayer.ScreenTransition:
                    return CANVAS_UI_FULL_SCREEN_TRANSITION_LAYER_ID;

                default:
                    return CANVAS_UI_DEFAULT_SORTING_LAYER_ID;
            }
        }
    }
}
