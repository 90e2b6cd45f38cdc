/*
 * Animates a copy of a deck editor card flying from a source card to a target card or to a point
 * on the canvas. Callers capture the source first, which records its parent, rect layout, width
 * and display configuration, then capture a target card or a location, then call StartFlight.
 * StartFlight takes a frame from the pool, applies the captured configuration, and hands it to the
 * single FlyingUiObjectController built in the constructor. The frame goes back to the pool when
 * that controller runs its completion callback. Captured state lives in fields between calls, so
 * StartFlight uses whatever was captured last.
 */
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.DeckEditor
{
    public class DeckEditorFlyingCardStarter
    {
        private readonly DeckEditorView DeckEditorView;

        private readonly CollectionCardFrameViewPool CollectionCardFrameViewPool;
        /// <summary>
        /// Display configuration taken from the source card's group view; CaptureSourceCard sets
        /// Disabled to false and ShowCount to false on it before StartFlight applies it to the
        /// flying frame.
        /// </summary>
        private CollectionCardFrameViewConfiguration ViewConfiguration;
        private RectTransformProperties SourceRectTransformProperties;
        private Transform OriginalSourceParent;
        private RectTransform TargetRectTransform;

        private readonly FlyingUiObjectController FlightController;

        /// <summary>
        /// Width of the last captured source card, used to offset arbitrary targets; it stays 0
        /// until a source card has been captured.
        /// </summary>
        private float CapturedSourceCardWidth;

        public DeckEditorFlyingCardStarter(DeckEditorView deckEditorView, CollectionCardFrameViewPool collectionCardFrameViewPool)
        {
            this.DeckEditorView = deckEditorView;
            this.CollectionCardFrameViewPool = collectionCardFrameViewPool;

            // The controller is created once per starter and is reused for every flight.
            FlightController = CreateNewDeckEditorFlyingCardController();
        }

        /// <summary>
        /// Returns false when the handle has no frame view, and in that case leaves the previously
        /// captured source state untouched.
        /// </summary>
        public bool CaptureSourceCard(FancyPanelItemHandle cardHandle)
        {
            var cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(cardHandle);

            var cardFrameView = cardGroupView.GetCardFrameView(cardHandle);
            if (cardFrameView == null)
            {
                return false;
            }

            var sourceRectTransform = cardFrameView.GetComponent<RectTransform>();
            // Parent and rect layout are recorded so the flight controller can place the flying
            // frame where the source card sits.
            OriginalSourceParent = sourceRectTransform.parent;
            SourceRectTransformProperties = new RectTransformProperties();
            SourceRectTransformProperties.CopyFrom(sourceRectTransform);
            CapturedSourceCardWidth = sourceRectTransform.sizeDelta.x;
            ViewConfiguration = cardGroupView.GetViewConfiguration(cardHandle);
            ViewConfiguration.Disabled = false;
            ViewConfiguration.ShowCount = false;

            return true;
        }

        /// <summary>
        /// Returns false when the handle has no frame view; the controller's tracked target is then
        /// left as it was.
        /// </summary>
        public bool CaptureTargetCard(FancyPanelItemHandle cardHandle)
        {
            var cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(cardHandle);

            var cardFrameView = cardGroupView.GetCardFrameView(cardHandle);
            if (cardFrameView == null)
            {
                return false;
            }

            TargetRectTransform = cardFrameView.GetComponent<RectTransform>();
            FlightController.TrackTargetRectTransform(TargetRectTransform);

            return true;
        }

        public void CaptureArbitraryLocation(Vector2 canvasLocation)
        {
            // Only x is shifted, by half the source width. With a captured width of 200 and a
            // location of (500, 300), the tracked point is (400, 300).
            FlightController.TrackSpecificTarget(new Vector2(canvasLocation.x - CapturedSourceCardWidth/2, canvasLocation.y));
        }

        public void StartFlight(float flightTime, float fadeOutTime, LeanTweenType tweenType)
        {
            var flyingView = CollectionCardFrameViewPool.GetInstanceFromPool().GetComponent<CollectionCardFrameView>();
            // A pooled frame can keep an earlier position, so it is zeroed before the controller
            // positions it.
            flyingView.RectTransform.anchoredPosition = Vector2.zero;
            ViewConfiguration.Apply(flyingView);

            FlightController.SetSourceGameObject(flyingView.gameObject, OriginalSourceParent, SourceRectTransformProperties)
                .SetFlightStyle(flightTime, tweenType)
                .SetFadeOut(fadeOutTime);

            // The flying frame is returned to the pool only from this completion callback.
            FlightController.StartFlight(() =>
            {
                CleanUpCardFlight(flyingView);
            });
        }

        /// <summary>
        /// Builds a host GameObject under the deck editor view, adds the controller component to
        /// it, and gives it the nearest parent Canvas as its overlay canvas.
        /// </summary>
        private FlyingUiObjectController CreateNewDeckEditorFlyingCardController()
        {
            var flyingCardControllerDummyObj = new GameObject("FlightController");
            // Passing false keeps the host's local transform values instead of preserving its
            // world position.
            flyingCardControllerDummyObj.transform.SetParent(DeckEditorView.gameObject.transform, false);
            var controller = flyingCardControllerDummyObj.AddComponent<FlyingUiObjectController>();

            var canvas = DeckEditorView.GetComponentInParent<Canvas>();

            controller.SetOverlayCanvas(canvas);

            return controller;
        }

        private void CleanUpCardFlight(CollectionCardFrameView flyingView)
        {
            CollectionCardFrameViewPool.ReturnInstanceToPoolImmediately(flyingView.RectTransform);
        }
    }
}
