/*
 * Drives the pop-in, display and collect sequence for a scheduled event's reward card. A card
 * frame is first built from card data and attached, then StartCollect runs two phases. Each phase
 * fires an Animator trigger and a flying UI tween together, and a Joiner counting two completions
 * waits for both the animation callback and the tween end before moving on. A timed delay
 * separates the phases. After collecting, the earned-card counter goes up by one, the next card
 * may pop in and the caller's callback runs.
 */
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventRewardView : MonoBehaviour
    {
        public GameObject CardFramePrefab;
        public RectTransform CardFrameAttachPoint;
        public Animator RewardAnimator;
        /// <summary>
        /// Renders reached over total: for example, 2 of 4 thresholds gives "2/4".
        /// </summary>
        private const string CARDS_EARNED_FORMAT = "{0}/{1}";

        public string PopInAnim;
        public string DisplayAnim;
        public string CollectAnim;

        public float BarToDisplayTweenLength;
        public LeanTweenType BarToDisplayTweenType;
        public RectTransform BarToDisplayTargetLocation;

        public string BarToDisplayTweenStartSound;
        public string BarToDisplayTweenEndSound;
        public Signal OnBarToDisplayTweenStartedSignal = new Signal();
        public Signal OnBarToDisplayTweenFinishedSignal = new Signal();

        public float DelayAfterDisplayBeforeCollect;

        public float DisplayToCollectTweenLength;
        public LeanTweenType DisplayToCollectTweenType;
        public RectTransform DisplayToCollectTargetLocation;

        public string DisplayToCollectTweenStartSound;
        public string DisplayToCollectTweenEndSound;
        public Signal OnDisplayToCollectTweenStartedSignal = new Signal();
        public Signal OnDisplayToCollectTweenFinishedSignal = new Signal();


        public Canvas OverlayCanvas;
        /// <summary>
        /// Kept beside the label so OnAllCollectActionsDone can increment the count and redraw it
        /// without the caller resending both numbers.
        /// </summary>
        private int EventThresholdsReached;
        private int EventThresholdCount;
        public TextMeshProUGUI CardCountText;
        private SettableText CardCountSettableText;

        private CollectionCardFrameViewConfiguration CollectionCardFrameViewConfiguration;
        private System.Action CollectSequenceCallback;
        private Transform OriginalAttachPoint;
        private RectTransformProperties OriginalRectTransform;
        private bool ShowNextCardAfterCollect;

        /// <summary>
        /// A new Joiner is created for each phase with a count of 2; AnimCallback_DisplayDone and
        /// OnBarToDisplayTweenFinished each count once.
        /// </summary>
        private Joiner DisplayActionJoiner;

        private Joiner CollectActionJoiner;

        public void SetCardsOwnedCounter(int thresholdsReached, int totalThresholdsCount)
        {
            // The counts are stored before the label null check, so the later increment still has
            // correct values when no label is assigned.
            EventThresholdsReached = thresholdsReached;
            EventThresholdCount = totalThresholdsCount;

            if (CardCountText == null)
            {
                return;
            }

            // The wrapper is created on the first call that has a label, then reused.
            if (CardCountSettableText == null)
            {
                CardCountSettableText = new TextMeshProUguiSettableText(CardCountText);
            }

            CardCountSettableText.SetText(string.Format(CARDS_EARNED_FORMAT, EventThresholdsReached, EventThresholdCount));
        }

        public CollectionCardFrameView InstantiateAndAttachCardFrameView(ResourceLoader resourceLoader, Core.Utilities.CardDataProvider cardDataProvider, int cardId)
        {
            //Load the sprite
            DeckEditorCardSpriteCache SpriteCache = new DeckEditorCardSpriteCache(resourceLoader, cardDataProvider);
            // Loads synchronously, so GetSprite below finds the sprite already cached.
            SpriteCache.LoadSpritesBlocking(new System.Collections.Generic.List<int> { cardId });

            //Then create the CollectionCardFrameView
            Core.Utilities.CardData CardData = cardDataProvider.GetCardData(cardId);
            Sprite CardSprite = SpriteCache.GetSprite(cardId);
            CollectionCardFrameViewConfiguration ViewConfig = CollectionCardFrameViewConfiguration.CreateFromCardData(CardData, CardSprite);
            return InstantiateAndAttachCardFrameView(ViewConfig);
        }

        public CollectionCardFrameView InstantiateAndAttachCardFrameView(CollectionCardFrameViewConfiguration viewConfig)
        {
            CollectionCardFrameViewConfiguration = viewConfig;
            GameObject CardFrameInstance = GameObject.Instantiate(CardFramePrefab);
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new parent.
            CardFrameInstance.transform.SetParent(CardFrameAttachPoint, false);
            CollectionCardFrameView CardFrameView = CardFrameInstance.GetComponent<CollectionCardFrameView>();
            CollectionCardFrameViewConfiguration.Apply(CardFrameView);
            return CardFrameView;
        }

        public void PlayPopIn()
        {
            RewardAnimator.SetTrigger(PopInAnim);
        }

        /// <summary>
        /// onComplete may be null; it runs only after both collect completions arrive.
        /// </summary>
        public void StartCollect(System.Action onComplete, bool showNextCardAfterCollect)
        {
            CollectSequenceCallback = onComplete;

            ShowNextCardAfterCollect = showNextCardAfterCollect;

            // Parent and RectTransform values are captured before any tween reparents the object,
            // so OnDisplayToCollectTweenFinished can put the card back where it started.
            OriginalAttachPoint = gameObject.transform.parent;
            OriginalRectTransform = new RectTransformProperties();
            OriginalRectTransform.CopyFrom(gameObject.transform as RectTransform);

            //Move the displayed card to the center of the screen.
            DisplayActionJoiner = new Joiner(2, OnAllDisplayActionsDone);
            RewardAnimator.SetTrigger(DisplayAnim);
            StartBarToDisplayTween();
        }

        /// <summary>
        /// Counts the display animation as finished; together with the bar-to-display tween it
        /// completes the display joiner.
        /// </summary>
        public void AnimCallback_DisplayDone()
        {
            DisplayActionJoiner.OnCompletion();
        }

        protected void StartBarToDisplayTween()
        {
            FlyingUiObjectController FlyingObjController = FlyingUiObjectController.Create(transform.parent.gameObject, OverlayCanvas);
            SetupFlyingController(FlyingObjController, gameObject, BarToDisplayTargetLocation, BarToDisplayTweenLength, BarToDisplayTweenType);
            FlyingObjController.SetDelay(0);
            FlyingObjController.StartFlight(OnBarToDisplayTweenFinished);
            OnBarToDisplayTweenStartedSignal.Dispatch();
        }

        protected void OnBarToDisplayTweenFinished()
        {
            // Passing true keeps the world position reached by the flight, so the card stays where
            // the tween left it after returning to its original parent.
            gameObject.transform.SetParent(OriginalAttachPoint, true);
            OnBarToDisplayTweenFinishedSignal.Dispatch();
            DisplayActionJoiner.OnCompletion();
        }

        private void OnAllDisplayActionsDone()
        {
            // Waits DelayAfterDisplayBeforeCollect seconds before starting the collect phase.
            TweenFactory.GetInstance().DelayedCall(DelayAfterDisplayBeforeCollect, OnDisplayDelayDone);
        }

        private void OnDisplayDelayDone()
        {
            CollectActionJoiner = new Joiner(2, OnAllCollectActionsDone);
            RewardAnimator.SetTrigger(CollectAnim);
            StartDisplayToCollectTween();
        }

        protected void StartDisplayToCollectTween()
        {
            FlyingUiObjectController FlyingObjController = FlyingUiObjectController.Create(transform.parent.gameObject, OverlayCanvas);
            SetupFlyingController(FlyingObjController, gameObject, DisplayToCollectTargetLocation, DisplayToCollectTweenLength, DisplayToCollectTweenType);
            FlyingObjController.SetDelay(0);
            FlyingObjController.StartFlight(OnDisplayToCollectTweenFinished);
            OnDisplayToCollectTweenStartedSignal.Dispatch();
        }

        protected void OnDisplayToCollectTweenFinished()
        {
            // Unlike the display step, this reparents with false and then reapplies the saved
            // RectTransform values, restoring the card's original layout.
            gameObject.transform.SetParent(OriginalAttachPoint, false);
            OriginalRectTransform.ApplyTo(gameObject.transform as RectTransform);
            OnDisplayToCollectTweenFinishedSignal.Dispatch();
            CollectActionJoiner.OnCompletion();
        }

        public void AnimCallback_CollectDone()
        {
            CollectActionJoiner.OnCompletion();
        }

        private void OnAllCollectActionsDone()
        {
            // Adds one to the reached count, so 2/4 becomes 3/4; the value is not clamped against
            // the total.
            SetCardsOwnedCounter(EventThresholdsReached + 1, EventThresholdCount);

            if (ShowNextCardAfterCollect)
            {
                PlayPopIn();
            }

            if (CollectSequenceCallback != null)
            {
                CollectSequenceCallback();
            }
        }

        /// <summary>
        /// Measures the target's center and the object's center, each relative to its own canvas,
        /// and hands their difference to the controller. For example, a target center of (100, 50)
        /// and an object center of (20, 10) give an offset of (80, 40).
        /// </summary>
        private void SetupFlyingController(FlyingUiObjectController flyingController, GameObject objectToFly, RectTransform targetTransform, float tweenTime, LeanTweenType tweenType)
        {
            Canvas FlyingUISourceCanvas = objectToFly.GetComponentInParent<Canvas>();
            Canvas TargetSourceCanvas = targetTransform.gameObject.GetComponentInParent<Canvas>();

            // Determine the bounds of the GameView relative to the UI coordinate system
            Bounds TargetCanvasBounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(TargetSourceCanvas.transform as RectTransform, targetTransform);

            // Determine the offset of the UISourceCanvas' (0,0) origin relative to the TargetCanvas (0,0) origin.
            Bounds FlyingUiBounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(FlyingUISourceCanvas.transform as RectTransform, objectToFly.transform as RectTransform);
            Vector2 PositionOffset = new Vector2(TargetCanvasBounds.center.x - FlyingUiBounds.center.x, TargetCanvasBounds.center.y - FlyingUiBounds.center.y);

            flyingController.TrackSpecificOffset(PositionOffset).SetFlightStyle(tweenTime, tweenType);
            flyingController.SetSourceGameObject(objectToFly, objectToFly.transform.parent.transform as RectTransform);
        }

    }
}
