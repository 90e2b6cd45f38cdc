/*
 * Draws a full-screen scrim with a shaped hole over a target UI object and relays clicks on that
 * object. Awake caches the child image's sprite, the rect transform and the renderer, puts
 * ShapeImage into the shared material, and looks up the cut-out object by its automation id. Each
 * Update, including in edit mode, snaps ShapeObject onto the cut-out object and writes the hole's
 * normalized rectangle into the material. Clicks inside the cut-out's collider raise
 * CutoutObjectClickedSignal, and ClickOnCutoutObject presses the cut-out's button when
 * click-through is allowed.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Utilities.Graphics;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using View = strange.extensions.mediation.impl.View;

namespace BravoNor.Game
{
    [ExecuteInEditMode]
    public class ScreenSpaceScrimView : View, IPointerDownHandler, IPointerClickHandler
    {
        public GameObject ShapeObject;
        public Texture2D ShapeImage;

        public string CutOutObjectAutomationId;

        public bool AllowClickThrough;

        /// <summary>
        /// Per-axis multipliers applied to the hole's computed width and height.
        /// </summary>
        public Vector2 LocalScaleFactors = Vector2.one;

        public Signal CutoutObjectClickedSignal = new Signal();

        private Renderer Renderer;
        private Sprite Sprite;
        private RectTransform Transform;
        private GameObject CutOutObject;

        protected override void Awake()
        {
            base.Awake();

            Image image = GetComponentInChildren<Image>();
            Sprite = image.sprite;

            Transform = GetComponent<RectTransform>();
            Renderer = GetComponent<Renderer>();
            // The sharedMaterial is changed, so every renderer using this material receives the
            // same shape texture and rectangle.
            Renderer.sharedMaterial.SetTexture(ShaderUtils.Properties.Shape, ShapeImage);
            CutOutObject = AutomationFindableFinder.Find(CutOutObjectAutomationId);
        }

        public void Update()
        {
            if (ShapeImage == null || ShapeObject == null)
            {
                return;
            }
            
            // The cut-out object may not exist at Awake, so the lookup is retried every frame
            // until it is found, unless no id is set.
            if (CutOutObject == null && string.IsNullOrEmpty(CutOutObjectAutomationId) == false)
            {
                CutOutObject = AutomationFindableFinder.Find(CutOutObjectAutomationId);
            }
            
            Vector4 shapeRect = GetShapeRect();
            Renderer.sharedMaterial.SetVector(ShaderUtils.Properties.ShapeRect, shapeRect);
        }

        /// <summary>
        /// Returns (left, bottom, width, height) of the hole in the scrim's 0..1 space, centered on
        /// ShapeObject. The center is ShapeObject's local position scaled by this transform's
        /// localScale and measured from the rect's min corner. With a rect spanning -960..960 by
        /// -540..540, scale 1 and the shape at local (0, 0): xPos = 960/1920 = 0.5 and yPos =
        /// 540/1080 = 0.5, and a width of 0.2 gives a left edge of 0.4.
        /// </summary>
        private Vector4 GetShapeRect()
        {
            float transformWidth = Transform.rect.xMax - Transform.rect.xMin;
            float transformHeight = Transform.rect.yMax - Transform.rect.yMin;
            float aspect = transformHeight / transformWidth;

            Vector3 worldScale = transform.localScale;

            if (CutOutObject != null)
            {
                SetPosition((RectTransform)ShapeObject.transform, (RectTransform)CutOutObject.transform);
            }
            Vector3 localPos = ShapeObject.transform.localPosition;
            
            Rect rect = ScrimView.TryGetTextureRect(Sprite);
            float shapeWidth = (rect.width) * worldScale.x;
            // Hole width is the shape texture width times the shape's x scale and the rect's
            // height/width ratio, divided by the sprite rect width times this transform's x scale.
            float shapeScale = ShapeImage.width * ShapeObject.transform.localScale.x * aspect / shapeWidth * LocalScaleFactors.x;

            float shapeHeight = rect.height * worldScale.y;
            float yScale = ShapeImage.height * ShapeObject.transform.localScale.y / shapeHeight * LocalScaleFactors.y;

            float shapeXPos = (localPos.x * worldScale.x) - Transform.rect.xMin;
            float shapeYPos = (localPos.y * worldScale.y) - Transform.rect.yMin;

            float xPos = shapeXPos / transformWidth;
            float yPos = shapeYPos / transformHeight;

            return new Vector4() {x = xPos - shapeScale * 0.5f, y = yPos - yScale * 0.5f, z = shapeScale, w = yScale};
        }

        /// <summary>
        /// Anchors are copied before anchoredPosition, so the final anchoredPosition is read
        /// relative to the target's anchors.
        /// </summary>
        private void SetPosition(RectTransform objectToMove, RectTransform targetPosition)
        {
            objectToMove.transform.position = targetPosition.transform.position;
            objectToMove.anchorMax = targetPosition.anchorMax;
            objectToMove.anchorMin = targetPosition.anchorMin;
            objectToMove.anchoredPosition = targetPosition.anchoredPosition;
        }
        
        public void OnPointerClick(PointerEventData eventData)
        {
            Vector3 clickedPoint;
            // Uses the cached object, or looks it up again if it has not been found yet.
            var cutoutObject = CutOutObject ?? AutomationFindableFinder.Find(CutOutObjectAutomationId);
            // pressPosition is the screen point where the press started; the test fails if the ray
            // from Camera.main does not hit the cut-out's plane.
            if (cutoutObject != null && RectTransformUtility.ScreenPointToWorldPointInRectangle(cutoutObject.transform as RectTransform, eventData.pressPosition, Camera.main, out clickedPoint))
            {
                var collider = cutoutObject.GetComponent<BoxCollider2D>();
                // Only a point inside the cut-out's BoxCollider2D, on an object with a child
                // Button, raises the signal; the button itself is not pressed here.
                if (collider != null && collider.OverlapPoint(clickedPoint))
                {
                    var button = collider.GetComponentInChildren<Button>();
                    if (button != null)
                    {
                        CutoutObjectClickedSignal.Dispatch();
                    }
                }
            }
        }

        public void ClickOnCutoutObject()
        {
            // Click-through is checked here and not in OnPointerClick, so the clicked signal still
            // fires when it is off.
            if (AllowClickThrough == false)
                return;

            var cutoutObject = CutOutObject ?? AutomationFindableFinder.Find(CutOutObjectAutomationId);
            if (cutoutObject != null)
            {
                var button = cutoutObject.GetComponentInChildren<Button>();
                if (button != null)
                {
                    button.onClick.Invoke();
                }
            }
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            
        }
    }
}
