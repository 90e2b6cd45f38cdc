using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// Layout controller that lays out an ability panel and associated buttons beneath a collection view card frame.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class CollectionCardButtonUnderlayFitter : UIBehaviour, ILayoutSelfController
    {
        // Height of the buttons as a function of host card height.
        public float ButtonHeightAsFractionOfCardHeight;

        // Spacing between buttons as a function of host card height.
        public float ButtonSpacingAsFractionOfCardHeight;

        // Spacing between card and ability panel/buttons as a function of host card height.
        public float BorderAsFractionOfCardHeight;

        // The buttons controlled by the fitter. 
        public List<RectTransform> ControlledButtons = new List<RectTransform>();

        // The owning rect transform. Needed on order to drive the layout.
        public RectTransform RectTransform;

        // The parent/host rect transform. The fitter will calculate layout relative to this transform.
        // Needed on order to calculate layout.
        public RectTransform ParentRectTransformInstance;

        // Internal value of rollout.
        private float InternalRolloutAmount;

        // Active button count, the only items to show sizing and layout for
        private int ActiveButtonCount;

        /// <summary>
        /// True rollout amount - the amount by which the button tray is pulled out from behind the card.
        /// </summary>
        public float RolloutAmount
        {
            // Setting the value goes through SetDirty, so the layout is rebuilt on every tween
            // step. 0 hides the button tray behind the card and 1 shows it fully.
            get { return InternalRolloutAmount; }
            set
            {
                InternalRolloutAmount = value;
                SetDirty();
            }
        }

        /// <summary>
        /// Simple proxy method fitter clients can use to set the active button count.
        /// </summary>
        public void SetActiveButtonCount(int count)
        {
            ActiveButtonCount = count;
            SetDirty();
        }

        protected override void Awake()
        {
            base.Awake();
            RectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Public interface for ILayoutSelfController.  ILayoutSelfController can set their own
        /// location and sizing within their parent layout.
        /// </summary>
        public void SetLayoutHorizontal()
        {
            float parentWidth = ParentRectTransform.rect.width;

            // this sets the button holders width to parent card width + 2 * border width
            float controlWidth = parentWidth + 2.0f * GetBorderWidth();
            // Only the width is changed; the height belongs to SetLayoutVertical.
            RectTransform.sizeDelta = new Vector2(controlWidth, RectTransform.sizeDelta.y);

            // this sets the horizontal position/width of each button
            float buttonWidth = parentWidth; // buttons are the width of the parent card

            // Lays out only the active buttons and leaves inactive ones alone. ActiveButtonCount
            // must not be larger than ControlledButtons.Count.
            for (int i = 0; i < ActiveButtonCount; ++i)
            {
                RectTransform controlledButtonTransform = ControlledButtons[i];
                ControlledButtons[i].anchoredPosition = new Vector2(0, controlledButtonTransform.anchoredPosition.y);
                ControlledButtons[i].sizeDelta = new Vector2(buttonWidth, controlledButtonTransform.sizeDelta.y);
            }
        }

        /// <summary>
        /// Public interface for ILayoutSelfController.  ILayoutSelfController can set their own location and
        /// sizing within their parent layout.
        /// </summary>
        public void SetLayoutVertical()
        {
            // Every size here scales with the card height. For example, height 300 with border
            // 0.05, button 0.1 and spacing 0.02 gives border 15, button 30 and spacing 6.
            float parentHeight = ParentRectTransform.rect.height;
            float borderWidth = GetBorderWidth();
            float buttonHeight = GetButtonHeight();
            float spacing = GetSpacing();

            // this is the total height underneath the card that the buttons take up
            float underlayTotalHeight = borderWidth + ActiveButtonCount * (buttonHeight + spacing) - spacing;

            // this is the amount above the card, remember the card is centered in the control
            float aboveUnderlayHeight = borderWidth;

            // The tray is always at least the card plus a border on each side, and grows with the
            // rollout, e.g. 300 + 30 + 0.5 * 81 = 370.5 when half open.
            float heightToOpenTo = parentHeight + 2.0f * borderWidth + RolloutAmount * underlayTotalHeight;

            // this set the vertical height and position of the underlay button holder that contains the buttons
            RectTransform.sizeDelta = new Vector2(RectTransform.sizeDelta.x, heightToOpenTo);
            // Moving up by one border keeps the card in the same place relative to the tray's top
            // border.
            RectTransform.anchoredPosition = new Vector2(0, aboveUnderlayHeight);

            // offset from the top of the card to the start of the first button
            float yIntercept = borderWidth + parentHeight + borderWidth;

            // this sets the vertical position and height of each button
            for (int i = 0; i < ActiveButtonCount; ++i)
            {
                RectTransform controlledButtonTransform = ControlledButtons[i];
                ControlledButtons[i].anchoredPosition = new Vector2(controlledButtonTransform.anchoredPosition.x,
                    -(yIntercept + i * (buttonHeight + spacing)));
                ControlledButtons[i].sizeDelta = new Vector2(controlledButtonTransform.sizeDelta.x, buttonHeight);
            }
        }

        protected override void OnEnable()
        {
            SetDirty();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            SetDirty();
        }

        private void SetDirty()
        {
            // Layout is not marked for rebuild while the object is inactive; OnEnable marks it
            // dirty again when it is re-enabled.
            if (!IsActive())
                return;
            LayoutRebuilder.MarkLayoutForRebuild(RectTransform);
        }

        private float GetBorderWidth()
        {
            return BorderAsFractionOfCardHeight * ParentRectTransform.rect.height;
        }

        private float GetSpacing()
        {
            return ButtonSpacingAsFractionOfCardHeight * ParentRectTransform.rect.height;
        }

        private float GetButtonHeight()
        {
            return ButtonHeightAsFractionOfCardHeight * ParentRectTransform.rect.height;
        }

        public RectTransform ParentRectTransform
        {
            get { return ParentRectTransformInstance; }
            set { ParentRectTransformInstance = value; }
        }
    }
}
