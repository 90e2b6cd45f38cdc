/*
 * Flies a UI object across an overlay canvas. The object is reparented onto a new holder, the
 * "magic carpet", whose layout is re-expressed in the overlay canvas's space, and the holder's
 * anchored position is then tweened from its start toward a target. Callers make the controller
 * with Create, attach the object with a SetSourceGameObject overload, pick a target mode,
 * optionally set timing, fade and scale, and call StartFlight last. A single 0-to-1 value tween
 * drives position and scale, and an optional second tween fades the holder's CanvasGroup near the
 * end. On completion the callback runs, then the holder and the controller's own GameObject are
 * destroyed.
 */
using System;
using UnityEngine;

namespace BravoNor.UI
{
    public class FlyingUiObjectController : MonoBehaviour
    {
        /// <summary>
        /// CachedTargetPosition flies to a fixed anchored position. CachedTargetPositionOffset is
        /// turned into CachedTargetPosition inside StartFlight. TrackTargetPosition re-reads a live
        /// RectTransform on every tween update.
        /// </summary>
        private enum TargetMethod
        {
            CachedTargetPosition,
            CachedTargetPositionOffset,
            TrackTargetPosition
        }

        Canvas OverlayCanvas;
        float TotalTime;
        LeanTweenType TweenType;
        float FadeOutTime;
        float StartDelay;

        AnimationCurve ScaleCurve;

        RectTransform FlyingGoTransform;
        CanvasGroup FlyingGoCanvasGroup;
        Vector2 StartingAnchoredPosition;
        GameObject MagicCarpet;

        /// <summary>
        /// Defaults to CachedTargetPosition, the enum's zero value. If no Track method is called,
        /// the flight heads to TargetAnchoredPosition's default of Vector2.zero.
        /// </summary>
        TargetMethod TargetTrackingMethod;
        RectTransform TargetRectTransform;
        Vector2 TargetAnchoredPosition;
        Vector2 TargetAnchoredOffset;
        Action OnFinished;

        /// <summary>
        /// The controller lives on its own child GameObject, so destroying it at the end leaves the
        /// parent intact. The overlay canvas is set here because SetSourceGameObject needs it to
        /// build the holder.
        /// </summary>
        public static FlyingUiObjectController Create(GameObject parent, Canvas overlayCanvas)
        {
            GameObject flightController = new GameObject("FlightController");
            flightController.transform.SetParent(parent.transform, false);
            FlyingUiObjectController c = flightController.AddComponent<FlyingUiObjectController>();
            c.SetOverlayCanvas(overlayCanvas);
            return c;
        }

        public void SetOverlayCanvas(Canvas overlayCanvas)
        {
            OverlayCanvas = overlayCanvas;
        }

        /// <summary>
        /// The holder is moved into the overlay canvas before its anchored position is read, so the
        /// start is in overlay space. gObj is parented with worldPositionStays false, so it takes
        /// the holder's local layout and moves with it.
        /// </summary>
        public FlyingUiObjectController SetSourceGameObject(GameObject gObj, Transform originalSourceObjectParent, RectTransformProperties originalSourceRectTransform)
        {
            MagicCarpet = CreateMagicCarpet(originalSourceObjectParent, originalSourceRectTransform, OverlayCanvas);
            FlyingGoTransform = MagicCarpet.GetComponent<RectTransform>();
            FlyingGoCanvasGroup = MagicCarpet.GetComponent<CanvasGroup>();
            StartingAnchoredPosition = FlyingGoTransform.anchoredPosition;
            gObj.transform.SetParent(FlyingGoTransform, false);
            return this;
        }

        /// <summary>
        /// Same as the other overload, but the layout is copied from a live RectTransform and the
        /// holder is placed under that transform's parent.
        /// </summary>
        public FlyingUiObjectController SetSourceGameObject(GameObject gObj, RectTransform startingGameObjectHolder)
        {
            MagicCarpet = CreateMagicCarpet(startingGameObjectHolder.parent, startingGameObjectHolder, OverlayCanvas);
            FlyingGoTransform = MagicCarpet.GetComponent<RectTransform>();
            FlyingGoCanvasGroup = MagicCarpet.GetComponent<CanvasGroup>();
            StartingAnchoredPosition = FlyingGoTransform.anchoredPosition;
            gObj.transform.SetParent(FlyingGoTransform, false);
            return this;
        }

        /// <summary>
        /// The target is resolved every frame, so the flight follows a target that moves. The cost
        /// is one temporary proxy object created and destroyed per update.
        /// </summary>
        public FlyingUiObjectController TrackTargetRectTransform(RectTransform targetRectTransform)
        {
            TargetRectTransform = targetRectTransform;
            TargetTrackingMethod = TargetMethod.TrackTargetPosition;
            return this;
        }

        /// <summary>
        /// Converts the target's current placement into overlay-canvas anchored coordinates once.
        /// Later movement of the target is ignored.
        /// </summary>
        public FlyingUiObjectController TrackCurrentTargetRectTransformPosition(RectTransform targetRectTransform)
        {
            ExtractTargetPosition(targetRectTransform, out TargetAnchoredPosition);
            TargetTrackingMethod = TargetMethod.CachedTargetPosition;
            return this;
        }

        public FlyingUiObjectController TrackSpecificTarget(Vector2 targetAnchoredPosition)
        {
            TargetAnchoredPosition = targetAnchoredPosition;
            TargetTrackingMethod = TargetMethod.CachedTargetPosition;
            return this;
        }

        /// <summary>
        /// The offset is relative to where the holder sits when StartFlight runs. For example, a
        /// start of (100, 50) with an offset of (0, 200) gives a target of (100, 250).
        /// </summary>
        public FlyingUiObjectController TrackSpecificOffset(Vector2 deltaMovement)
        {
            TargetAnchoredOffset = deltaMovement;
            TargetTrackingMethod = TargetMethod.CachedTargetPositionOffset;
            return this;
        }

        public FlyingUiObjectController SetFlightStyle(float timeToFly, LeanTweenType flightTweenType)
        {
            TotalTime = timeToFly;
            TweenType = flightTweenType;
            return this;
        }

        public FlyingUiObjectController SetFadeOut(float timeToFadeOut)
        {
            FadeOutTime = timeToFadeOut;
            return this;
        }

        public FlyingUiObjectController SetDelay(float delay)
        {
            StartDelay = delay;
            return this;
        }

        public FlyingUiObjectController SetScaleCurve(AnimationCurve curve)
        {
            ScaleCurve = curve;
            return this;
        }

        /// <summary>
        /// A SetSourceGameObject overload must have run first, because FlyingGoTransform is read
        /// here and in every update. onfinished must not be null, since it is invoked directly when
        /// the flight completes.
        /// </summary>
        public void StartFlight(Action onfinished)
        {
            OnFinished = onfinished;
            if (TargetTrackingMethod == TargetMethod.CachedTargetPositionOffset)
            {
                TargetTrackingMethod = TargetMethod.CachedTargetPosition;
                // The offset is resolved at launch rather than when it was set, so it is measured
                // from the holder's actual starting position.
                TargetAnchoredPosition = TargetAnchoredOffset + FlyingGoTransform.anchoredPosition;
            }

            // Tweens a progress value from 0 to 1 over TotalTime. TweenType shapes the easing of
            // the value handed to OnFlightTweenUpdated.
            var flightTween = Utilities.TweenFactory.GetInstance().Value(gameObject, OnFlightTweenUpdated, 0f, 1f, TotalTime);
            flightTween.delay = StartDelay;
            flightTween.tweenType = TweenType;
            flightTween.onComplete += OnFlightTweenComplete;

            // The fade delay makes the fade end with the flight. With TotalTime 1, FadeOutTime 0.3
            // and StartDelay 0.5, the fade starts at 1.2 and both end at 1.5. A FadeOutTime longer
            // than TotalTime starts the fade before the flight.
            if (FadeOutTime > 0)
            {
                var fadeTween = Utilities.TweenFactory.GetInstance().Value(gameObject, OnFadeTweenUpdated, 1f, 0f, FadeOutTime);
                fadeTween.delay = (TotalTime - FadeOutTime) + StartDelay;
                fadeTween.tweenType = LeanTweenType.easeInOutQuad;
            }
        }

        private void OnFadeTweenUpdated(float alpha)
        {
            FlyingGoCanvasGroup.alpha = alpha;
        }

        /// <summary>
        /// alpha is the eased progress: 0 puts the holder at its start and 1 at the target. In
        /// tracking mode the end point is recomputed on every call.
        /// </summary>
        private void OnFlightTweenUpdated(float alpha)
        {
            Vector2 targetPos = Vector2.zero;

            switch (TargetTrackingMethod)
            {
                case TargetMethod.TrackTargetPosition:
                    ExtractTargetPosition(TargetRectTransform, out targetPos);
                    break;
                case TargetMethod.CachedTargetPosition:
                    targetPos = TargetAnchoredPosition;
                    break;
            }

            FlyingGoTransform.anchoredPosition = LerpVector2(StartingAnchoredPosition, targetPos, alpha);

            // Scale is uniform on all three axes and uses the same progress as position. Without a
            // curve, the holder's scale is left untouched.
            if (ScaleCurve != null)
            {
                float value = ScaleCurve.Evaluate(alpha);
                FlyingGoTransform.localScale = new Vector3(value, value, value);
            }
        }

        /// <summary>
        /// A temporary RectTransform is placed under the target's parent and given the target's
        /// layout. It is then reparented to the overlay canvas with world position kept, which
        /// makes Unity recompute its anchoredPosition in overlay space. Destroy is deferred by
        /// Unity, so the proxy lingers until the end of the frame.
        /// </summary>
        private void ExtractTargetPosition(Transform targetTransform, out Vector2 targetAnchoredPosition)
        {
            GameObject proxy = new GameObject();
            RectTransform proxyTransform = proxy.AddComponent<RectTransform>();
            proxyTransform.SetParent(targetTransform.parent, false);

            UIUtilities.CopyRectTransform(targetTransform.transform as RectTransform, proxyTransform);
            proxyTransform.SetParent(OverlayCanvas.transform, true);

            targetAnchoredPosition = proxyTransform.anchoredPosition;
            UnityEngine.Object.Destroy(proxy);
        }

        /// <summary>
        /// The callback runs before the holder and controller are destroyed, so the caller can
        /// still reach the flown object or reparent it.
        /// </summary>
        private void OnFlightTweenComplete()
        {
            OnFinished();
            UnityEngine.Object.Destroy(MagicCarpet);
            UnityEngine.Object.Destroy(gameObject);
        }

        private Vector2 LerpVector2(Vector2 start, Vector2 target, float alpha)
        {
            return new Vector2(Mathf.Lerp(start.x, target.x, alpha), Mathf.Lerp(start.y, target.y, alpha));
        }

        /// <summary>
        /// The holder starts under the source's parent so the copied anchors and offsets resolve in
        /// the source's space. It is then moved to the overlay canvas keeping its world placement.
        /// The CanvasGroup gives the fade tween an alpha to drive, and it neither takes input nor
        /// blocks raycasts, so the flying copy doesn't intercept touches.
        /// </summary>
        private GameObject CreateMagicCarpet(Transform flyingCarpetParent, RectTransform flyingCarpetRectTransform, Canvas overlayCanvas)
        {
            GameObject floorPart = new GameObject("MagicCarpet");
            RectTransform floorPartTransform = floorPart.AddComponent<RectTransform>();
            floorPartTransform.SetParent(flyingCarpetParent, false);
            UIUtilities.CopyRectTransform(flyingCarpetRectTransform, floorPartTransform);
            floorPartTransform.SetParent(overlayCanvas.transform, true);

            CanvasGroup canvasGroup = floorPart.AddComponent<CanvasGroup>();
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            return floorPart;
        }

        /// <summary>
        /// Identical to the overload above, except the layout comes from stored properties applied
        /// with ApplyTo.
        /// </summary>
        private GameObject CreateMagicCarpet(Transform flyingCarpetParent, RectTransformProperties flyingCarpetRectTransform, Canvas overlayCanvas)
        {
            GameObject floorPart = new GameObject("MagicCarpet");
            RectTransform floorPartTransform = floorPart.AddComponent<RectTransform>();
            floorPartTransform.SetParent(flyingCarpetParent, false);
            flyingCarpetRectTransform.ApplyTo(floorPartTransform);
            floorPartTransform.SetParent(overlayCanvas.transform, true);

            CanvasGroup canvasGroup = floorPart.AddComponent<CanvasGroup>();
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
            return floorPart;
        }
    }
}
