/*
 * Drives a speech-bubble tooltip that shows text near a card, gravestone or fighter and keeps the
 * bubble inside the camera's horizontal bounds. Awake caches the animator, text mesh and bubble
 * transforms, so it must run before any other member is used. ShowText activates the object,
 * resets it to the position captured in Awake, sets the text and starts the show animation. While
 * IsShowing is set, Update resizes the bubble to the text each frame and re-clamps its x position.
 * Hide only clears the flag and animator bool, and HiddenSignal fires later, when the animator's
 * exit state completes.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    public class CardToolTipViewComponent : View, ViewObject
    {
        /// <summary>
        /// Captured from the transform in Awake; ShowText moves both TargetPosition and the
        /// transform back here, so each show starts at this point until UpdatePosition is called.
        /// </summary>
        public Vector3 StaticPosition;
        /// <summary>
        /// Dispatched from HandleExitComplete, after the animator leaves its exit state, not at the
        /// moment Hide is called.
        /// </summary>
        public readonly Signal<CardToolTipViewComponent> HiddenSignal = new Signal<CardToolTipViewComponent>();

        public AnimationParameter ShowParam = new AnimationParameter { Name = "ShowBool" };
        /// <summary>
        /// Replaces the z of every position produced by CalculatePositionFromType, whatever the
        /// anchor's own z is.
        /// </summary>
        public float FixedZValue = 4;

        /// <summary>
        /// The card offset is raised further for multiline text by ModifyOffsetForMultilineText;
        /// the gravestone and fighter offsets are used unchanged.
        /// </summary>
        public Vector3 PositionOffsetFromCard = new Vector3(0, 3, 0);
        public Vector3 PositionOffsetFromGravestone = new Vector3(0, -1.5f, 0);
        public Vector3 PositionOffsetFromFighter = new Vector3(0, -1.5f, 0);

        /// <summary>
        /// Added to the text width and height when the bubble is sized in Update.
        /// </summary>
        public float SpeechBubbleXPadding = 1;
        public float SpeechBubbleYPadding = 1;

        [HideInInspector]
        public int CardGuid;

        public float IntendedTextWidth = 8.5f;
        public float SingleLineBubbleHeight = 1.559f; //Standard speech bubble height for single line of text

        public LocalizedTextSetter Localizer;

        public GameObject SpeechBubble;
        private RectTransform SpeechBubbleTransform;

        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;
        private TMPro.TextMeshProUGUI TextMesh;
        private RectTransform TextMeshTransform;

        /// <summary>
        /// Gates the per-frame resize in Update and makes Hide do nothing when the tooltip is
        /// already hidden.
        /// </summary>
        private bool IsShowing = false;
        /// <summary>
        /// Unclamped desired position; the transform receives it with only x clamped to the screen.
        /// </summary>
        private Vector3 TargetPosition;

        protected override void Awake()
        {
            base.Awake();

            StaticPosition = transform.position;

            Animator = gameObject.GetComponent<Animator>();
            AnimatorSyncer.SyncAnimator(Animator);

            AnimatorListener = GetComponent<StateMachineBehaviourListener>();

            // Hooks the end of the hide animation so HiddenSignal can be dispatched once it
            // finishes.
            AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleExitComplete);

            TextMesh = Localizer.GetComponent<TMPro.TextMeshProUGUI>();
            TextMeshTransform = TextMesh.GetComponent<RectTransform>();
            // Fixes the text box width to IntendedTextWidth so longer text wraps, and leaves its
            // height unchanged.
            TextMeshTransform.sizeDelta = new Vector2(IntendedTextWidth, TextMeshTransform.sizeDelta.y);

            SpeechBubbleTransform = SpeechBubble.GetComponent<RectTransform>();
        }

        public void Update()
        {
            if (!IsShowing)
            {
                return;
            }

            // The bubble is resized before clamping because the screen bounds are computed from
            // the bubble's current rect.
            ResizeBubble(TextMeshWidth(), TextMeshHeight());

            AdjustToScreenBound();
        }


        public void Show(string text)
        {
            ShowText(text);
        }

        public void ShowText(string text)
        {
            // Hide never deactivates the object, so it is reactivated here on every show.
            GetGameObject().SetActive(true);

            TargetPosition = StaticPosition;
            transform.position = StaticPosition;

            Localizer.SetText(text);
            IsShowing = true;
            Animator.SetBool(ShowParam.Id, true);
        }

        public bool IsVisible()
        {
            // True whenever the text mesh holds non-empty text, regardless of IsShowing or the
            // animation state.
            return !(TextMesh == null || string.IsNullOrEmpty(TextMesh.text));
        }

        public void UpdatePosition(Vector3 position, ToolTipPositionType toolTipPositionType)
        {
            TargetPosition = CalculatePositionFromType(position, toolTipPositionType);

            AdjustToScreenBound();
        }

        Vector3 CalculatePositionFromType(Vector3 position, ToolTipPositionType toolTipPositionType)
        {
            Vector3 offset = Vector3.zero;

            // Any other position type keeps a zero offset and is placed at the anchor itself, with
            // only z replaced.
            switch (toolTipPositionType)
            {
                case ToolTipPositionType.Card:
                    offset = ModifyOffsetForMultilineText(PositionOffsetFromCard);
                    break;
                case ToolTipPositionType.OpponentGravestone:
                    offset = PositionOffsetFromGravestone;
                    break;
                case ToolTipPositionType.OpponentFighter:
                    offset = PositionOffsetFromFighter;
                    break;
            }

            Vector3 newPosition = position + offset;
            newPosition.z = FixedZValue;

            return newPosition;
        }

        Vector3 ModifyOffsetForMultilineText(Vector3 offSet)
        {
            // Example: a bubble 2.559 high against the 1.559 single-line height adds 1, so the
            // offset y rises by 0.5; a bubble at or below single-line height leaves the offset
            // unchanged.
            float addedHeight = SpeechBubbleTransform.rect.size.y - SingleLineBubbleHeight;
            float AdditonalOffSetForMultilineText = addedHeight / 2;

            if (AdditonalOffSetForMultilineText > 0)
            {
                offSet.y += AdditonalOffSetForMultilineText;
            }

            return offSet;
        }

        void AdjustToScreenBound()
        {
            // Only x is clamped; y and z are taken from TargetPosition as they are.
            float xPos = AdjustPosXToScreenBound(TargetPosition);
            transform.position = new Vector3(xPos, TargetPosition.y, TargetPosition.z);
        }

        public void Hide()
        {
            // Guards against calls before Awake has cached the animator and against hiding twice.
            if (Animator == null || !IsShowing)
            {
                return;
            }

            IsShowing = false;
            Animator.SetBool(ShowParam.Id, false);
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        /// <summary>
        /// Always reports no overlap, whatever the point is.
        /// </summary>
        public bool Overlaps(Vector2 point)
        {
            return false;
        }

        float TextMeshWidth()
        {
            if (!IsVisible())
            {
                return 0;
            }

            // Example: preferred width 3.2 gives 3.2 + 1 = 4.2, while preferred width 12 is capped
            // at the 8.5 rect width set in Awake, giving 9.5.
            return Mathf.Min(TextMesh.preferredWidth, TextMeshTransform.rect.size.x) + SpeechBubbleXPadding;
        }

        float TextMeshHeight()
        {
            if (!IsVisible())
            {
                return 0;
            }

            // Uses the text rect's height rather than the preferred height, then adds the vertical
            // padding.
            return TextMeshTransform.rect.size.y + SpeechBubbleYPadding;
        }

        void ResizeBubble(float width, float height)
        {
            SpeechBubbleTransform.sizeDelta = new Vector2(width, height);
        }

        float AdjustPosXToScreenBound(Vector3 position)
        {
            // Only the x of the viewport's left and right edges is used, so the bottom row is
            // enough.
            var leftBottomCorner = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
            var rightBottomCorner = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));

            // Subtracting the rect's edges keeps the whole bubble in view. Example: a view from
            // -10 to 10 and a rect from -3 to 3 allow x from -7 to 7.
            var leftBound = leftBottomCorner.x - SpeechBubbleTransform.rect.xMin;
            var rightBound = rightBottomCorner.x - SpeechBubbleTransform.rect.xMax;

            return Mathf.Clamp(position.x, leftBound, rightBound);
        }

        void HandleExitComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            HiddenSignal.Dispatch(this);
        }

        public Vector3 GetTargetPosition()
        {
            return TargetPosition;
        }
    }
}
