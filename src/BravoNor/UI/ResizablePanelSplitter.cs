/*
 * Splits a container vertically into a top and a bottom panel, with this object acting as the
 * divider. Only the top panel's height is set directly, and the bottom panel gets the remainder.
 * Heights change through user drags, through timed eased animations, or through re-clamping to the
 * minimums when the container's height changes. A movement state decides which of these applies. A
 * drag can start only when the splitter is idle or during an interruptible animation, while a
 * non-interruptible animation ignores pointer input. Update advances the animation and checks the
 * container size each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.UI
{
	public class ResizablePanelSplitter : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        private enum SplitterMovementState
        {
            Idle,
            ManualDrag,
            AutoLerp,
            /// <summary>
            /// Like AutoLerp, but a pointer press can take over and start a drag.
            /// </summary>
            AutoLerpInterruptable
        }

        public RectTransform ContainingPanel;
        public RectTransform TopPanel;
        public RectTransform BottomPanel;
        public int MinTopPanelHeight;
        public int MinBottomPanelHeight;
        public bool WhenContainerIsResizedAlsoResizeTopPanel;
        public bool DisableUserInteraction;

        private SplitterMovementState MovementState;

        // User drag management
        private Vector2 InitialPointerPosition;
        private float InitialTopHeight;
        private float InitialBottomHeight;

        // Lerping management
        private float LerpStartTime;
        private float LerpEndTime;
        private float LerpStartTopHeight;
        private float LerpTargetTopHeight;

        /// <summary>
        /// Starts at -1 so that the first Update sees a change and clamps the panels.
        /// </summary>
        private float LastFrameTotalHeight = -1.0f;

        private float GetTotalHeight()
        {
            return this.ContainingPanel.rect.height;
        }

        public void Update()
        {
            if (this.MovementState == SplitterMovementState.AutoLerp || this.MovementState == SplitterMovementState.AutoLerpInterruptable)
            {
                float realTime = Time.realtimeSinceStartup;
                // Fraction of the animation elapsed, measured in real time so time scale does not
                // affect it. For example, start 10, end 12 and now 11 give 0.5.
                float lerpAmountLinear = Mathf.Clamp((realTime - this.LerpStartTime) / (this.LerpEndTime - this.LerpStartTime), 0.0f, 1.0f);
                // SmoothStep eases in and out: a linear 0.25 becomes 0.15625, and 0.5 stays 0.5.
                float lerpAmountQuadratic = Mathf.SmoothStep(0, 1.0f, lerpAmountLinear);
                float newTopHeight = Mathf.Lerp(this.LerpStartTopHeight, this.LerpTargetTopHeight, lerpAmountQuadratic);
                this.SetTopPanelHeight(newTopHeight);
                // At this point the fraction was clamped to 1, so the target height has already
                // been applied.
                if (realTime > this.LerpEndTime)
                {
                    this.MovementState = SplitterMovementState.Idle;
                }
            }

            // If the container has resized, resize the panels too
            if (this.GetTotalHeight() != this.LastFrameTotalHeight)
            {
                this.ConstrainPanelsToMinimumHeights();
                this.LastFrameTotalHeight = this.GetTotalHeight();
            }
        }

        public float GetTopHeight()
        {
            return this.TopPanel.sizeDelta.y;
        }

        public float GetBottomHeight()
        {
            float totalHeight = this.GetTotalHeight();
            float topHeight = this.TopPanel.sizeDelta.y;
            // For example, total 600, top 200 and splitter 10 give a bottom of 390.
            return totalHeight - topHeight - this.GetSplitterHeight();
        }

        private float GetSplitterHeight()
        {
            return this.GetComponent<RectTransform>().rect.height;
        }

        private void ConstrainPanelsToMinimumHeights()
        {
            float totalHeight = this.GetTotalHeight();
            float topHeight = this.TopPanel.sizeDelta.y;
            float bottomHeight = this.GetBottomHeight();

            // The top minimum is checked first, so if both minimums cannot fit, the top panel
            // wins.
            if (topHeight < this.MinTopPanelHeight)
            {
                // Clamp height of top panel
                topHeight = (float)this.MinTopPanelHeight;
            }
            else if (bottomHeight < this.MinBottomPanelHeight)
            {
                // Clamp height of bottom panel, must adjust the top panel
                topHeight = totalHeight - this.MinBottomPanelHeight - this.GetSplitterHeight();
            }

            this.SetTopPanelHeight(topHeight);
        }

        public void LerpTopToSize(float topSize, float time, bool interruptable)
        {
            // Starts from the current height and replaces any running animation; Update does the
            // actual movement.
            this.LerpStartTopHeight = this.TopPanel.sizeDelta.y;
            this.LerpTargetTopHeight = topSize;
            this.LerpStartTime = Time.realtimeSinceStartup;
            this.LerpEndTime = this.LerpStartTime + time;
            this.MovementState = interruptable ? SplitterMovementState.AutoLerpInterruptable : SplitterMovementState.AutoLerp;
        }

        public void LerpBottomToSize(float bottomSize, float time, bool interruptable)
        {
            this.LerpStartTopHeight = this.TopPanel.sizeDelta.y;
            // Converts the bottom size into a top height once, at call time: total 600, bottom 150
            // and splitter 10 give a top of 440.
            this.LerpTargetTopHeight = this.GetTotalHeight() - bottomSize - this.GetSplitterHeight();
            this.LerpStartTime = Time.realtimeSinceStartup;
            this.LerpEndTime = this.LerpStartTime + time;
            this.MovementState = interruptable ? SplitterMovementState.AutoLerpInterruptable : SplitterMovementState.AutoLerp;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Ignores presses during a non-interruptible animation or an existing drag.
            if (this.MovementState != SplitterMovementState.Idle && this.MovementState != SplitterMovementState.AutoLerpInterruptable)
            {
                return;
            }
            if (this.DisableUserInteraction)
            {
                return;
            }
            // The pointer position and both heights are recorded so that OnDrag measures from the
            // press point, not from the previous frame.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.ContainingPanel, eventData.position, eventData.pressEventCamera, out this.InitialPointerPosition);
            this.InitialTopHeight = this.GetTopHeight();
            this.InitialBottomHeight = this.GetBottomHeight();
            // Switching to ManualDrag stops an interruptible animation, because Update only
            // animates in the auto states.
            this.MovementState = SplitterMovementState.ManualDrag;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Release only ends a drag; it never cancels an animation.
            if (this.MovementState == SplitterMovementState.ManualDrag)
            {
                this.MovementState = SplitterMovementState.Idle;
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (this.MovementState != SplitterMovementState.ManualDrag)
            {
                return;
            }
            if (this.DisableUserInteraction)
            {
                return;
            }
            Vector2 pointerPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.ContainingPanel, eventData.position, eventData.pressEventCamera, out pointerPosition);
            Vector2 pointerDelta = pointerPosition - this.InitialPointerPosition;
            // Moving the pointer up shrinks the top panel: from a top of 300, a 50-unit upward
            // move gives 250 while the bottom grows by 50.
            float newTopHeight = this.InitialTopHeight - pointerDelta.y;
            float newBottomHeight = this.InitialBottomHeight + pointerDelta.y;

            if (newTopHeight < this.MinTopPanelHeight)
            {
                // Clamp height of top panel
                newTopHeight = (float)this.MinTopPanelHeight;
            }
            else if (newBottomHeight < this.MinBottomPanelHeight)
            {
                // Clamp height of bottom panel, must adjust the top panel
                newBottomHeight = (float)this.MinBottomPanelHeight;
                newTopHeight = this.GetTotalHeight() - newBottomHeight - this.GetSplitterHeight();
            }
            this.SetTopPanelHeight(newTopHeight);
        }

        private void SetTopPanelHeight(float newTopHeight)
        {
            // Only the top panel's height is set from the argument; the bottom panel is given the
            // total minus that value.
            this.TopPanel.sizeDelta = new Vector2(this.TopPanel.sizeDelta.x, newTopHeight);
            float totalHeight = this.GetTotalHeight();
            float newBottomHeight = totalHeight - newTopHeight;
            this.BottomPanel.sizeDelta = new Vector2(this.BottomPanel.sizeDelta.x, newBottomHeight);
        }
    }
}
