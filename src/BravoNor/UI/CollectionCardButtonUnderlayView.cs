using System;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor.UI
{
    /// <summary>
    /// View of a button drawer that sits behind a collection view card frame.  Allows for exposing additional card
    /// related functionality on the frame itself.
    /// </summary>
    [RequireComponent(typeof(CollectionCardButtonUnderlayFitter))]
    public class CollectionCardButtonUnderlayView : MonoBehaviour
    {
        /// <summary>
        /// The different types of buttons the underlay can display.
        /// </summary>
        public enum ButtonStyleType
        {
            Invalid,
            Add,
            Remove,
            Info,
            CantAdd,
            CantRemove
        }

        /// <summary>
        /// Visual description of a button.
        /// </summary>
        [Serializable]
        public struct ButtonStyle
        {
            public string LocalizationKey;
            public Color Color;
        }

        /// <summary>
        /// The fitter used to resize the card button display.
        /// </summary>
        [NonSerialized]
        public CollectionCardButtonUnderlayFitter UnderlayFitter;

        /// <summary>The buttons this view will display (on of these buttons per button type).</summary>
        public List<HeroesButton> AllButtons;

        /// <summary>
        /// Rollout animation time.
        /// </summary>
        public float ExpandTime;

        /// <summary>
        /// LeanTween to use for rollout animation.
        /// </summary>
        public LeanTweenType ExpandTweenType;

        /// <summary>
        /// Closing animation time.
        /// </summary>
        public float CollapseTime;

        /// <summary>
        /// LeanTween to use for closing animation.
        /// </summary>
        public LeanTweenType CollapseTweenType;

        // Styles of buttons that can be visualized by the view
        public ButtonStyle AddButtonStyle;
        public ButtonStyle CantAddButtonStyle;
        public ButtonStyle CantRemoveButtonStyle;
        public ButtonStyle RemoveButtonStyle;
        public ButtonStyle InfoButtonStyle;

        /// <summary>
        /// Page layout element rect transform
        /// </summary>
        public RectTransform RectTransform { get; private set; }

        private LTDescr ActiveTween;
        private bool Visible;


        // The style of button for each 'spot' on the frame. Signals are multicast from ClickReceiverView to every
        // button, so each button needs to be assigned a 'style' so the user of delegate can determine the intended
        // button press
        private ButtonStyleType[] SetButtonStyleTypes;

        public static CollectionCardButtonUnderlayView CreateButtonUnderlayView(
            CollectionCardButtonUnderlayView cardButtonUnderlayViewPrefab)
        {
            var underlayView =
                Instantiate(cardButtonUnderlayViewPrefab);
            underlayView.gameObject.SetActive(true);
            return underlayView;
        }

        private void Awake()
        {
            UnderlayFitter = GetComponent<CollectionCardButtonUnderlayFitter>();
            RectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Sets the buttons that will display on the display.  The argument is an array of button styles, the index
        /// the button holder is assigned to is set by element index in the array.  Therefore assigning zero to both
        /// the 'add' and 'remove' button type will have both buttons styles in the same element and only one will
        /// display.
        /// </summary>
        public void SetButtons(ButtonStyleType[] styles)
        {
            // The array is stored, not copied, so later changes by the caller change what taps
            // report.
            this.SetButtonStyleTypes = styles;

            // A null array means zero buttons, so every button is hidden.
            var buttonCount = styles != null ? styles.Length : 0;

            // tell the fitter how many buttons to target
            UnderlayFitter.SetActiveButtonCount(buttonCount);

            // There must be at least as many entries in AllButtons as styles. Invalid, or any
            // unlisted value, throws inside SetButtonStyle.
            for (var idx = 0; idx < buttonCount; ++idx)
            {
                AllButtons[idx].gameObject.SetActive(true);
                SetButtonStyle(AllButtons[idx], styles[idx]);
            }

            for (var idx = buttonCount; idx < AllButtons.Count; ++idx)
            {
                AllButtons[idx].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Given an index (0-based, counted downward), return the button style that is intended to fall on that
        /// index for the current frame.
        /// </summary>
        public ButtonStyleType GetButtonStyleTypeForButtonIndex(int index)
        {
            // Out-of-range indexes and an unset array give Invalid instead of throwing.
            if (this.SetButtonStyleTypes == null || index < 0 || index >= this.SetButtonStyleTypes.Length)
            {
                return ButtonStyleType.Invalid;
            }

            return this.SetButtonStyleTypes[index];
        }

        private void SetButtonStyle(HeroesButton button, ButtonStyleType styleType)
        {
            var style = GetButtonStyleForType(styleType);
            button.SetColor(style.Color);
            button.SetLabel(style.LocalizationKey);
        }

        private ButtonStyle GetButtonStyleForType(ButtonStyleType type)
        {
            switch (type)
            {
                case ButtonStyleType.Add:
                    return AddButtonStyle;
                case ButtonStyleType.Info:
                    return InfoButtonStyle;
                case ButtonStyleType.Remove:
                    return RemoveButtonStyle;
                case ButtonStyleType.CantAdd:
                    return CantAddButtonStyle;
                case ButtonStyleType.CantRemove:
                    return CantRemoveButtonStyle;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        public void AnimVisible(bool visible)
        {
            if (visible == Visible)
                return;
            // The new tween starts from the current rollout, so reversing direction in the middle
            // of an animation does not jump.
            CancelActiveTween();

            if (visible)
                gameObject.SetActive(true);

            Visible = visible;
            SetupTween(OnTweenComplete);
        }

        public void SnapVisible(bool visible)
        {
            if (visible == Visible)
                return;
            CancelActiveTween();
            // Snapping skips the tween and does not destroy the object; it only toggles whether it
            // is active.
            UnderlayFitter.RolloutAmount = visible ? 1f : 0f;
            Visible = visible;
            gameObject.SetActive(visible);
        }

        // Internal method for cancelling existing tween
        private void CancelActiveTween()
        {
            if (ActiveTween != null)
            {
                ActiveTween.cancel();
                ActiveTween = null;
            }
        }

        // Internal method for setting up new rollout-rollin tween
        private void SetupTween(Action onTweenCompleteAction)
        {
            ActiveTween = TweenFactory.GetInstance()
                .Value(gameObject, OnTweenUpdated, UnderlayFitter.RolloutAmount, Visible ? 1f : 0f,
                    Visible ? ExpandTime : CollapseTime);
            ActiveTween.tweenType = Visible ? ExpandTweenType : CollapseTweenType;
            // Cancelling the tween before it finishes means this callback is skipped, so the
            // object is not destroyed.
            ActiveTween.onComplete += onTweenCompleteAction;
        }

        // Handles tween done, set unactive
        private void OnTweenComplete()
        {
            ActiveTween = null;
            if (!Visible)
            {
                gameObject.SetActive(false);
                // The drawer is destroyed after it collapses; holders of this view must not use it
                // again.
                Destroy(gameObject);
            }
        }

        private void OnTweenUpdated(float newValue)
        {
            UnderlayFitter.RolloutAmount = newValue;
        }

        public bool IsVisible()
        {
            return Visible;
        }
    }
}
