/*
 * A picker that clones option views from a template into a scroll list and remembers their
 * creation order. Selecting an option moves it onto a separate attach point, puts the previous
 * selection back, rebuilds the list in creation order without the selected one and scrolls to the
 * top. Expanding or collapsing resizes one container between two fixed sizes and fires a signal
 * first.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{

    public class ExpandingPickerView : View
    {

        /// <summary>
        /// Cloned by AddOption; each clone is set active explicitly, whatever the template's own
        /// active state.
        /// </summary>
        public ExpandingPickerOptionView OptionTemplate;

        public GameObject SelectedOptionAttachPoint;

        public ScrollRect OptionScroller;

        public RectTransform OptionScrollerContents;

        public RectTransform ExpandingContainer;

        public Vector2 CollapsedDimensions;
        public Vector2 ExpandedDimensions;

        //WARN - not serialized since it can mess up deserialization.
        private bool IsExpanded = false;

        /// <summary>
        /// Creation order of every added option, used by SortOptions to rebuild the list's
        /// children.
        /// </summary>
        private readonly List<ExpandingPickerOptionView> OriginalOptionOrder = new List<ExpandingPickerOptionView>();

        /// <summary>
        /// The option currently parented to SelectedOptionAttachPoint; null until SetSelectedOption
        /// is first called.
        /// </summary>
        private ExpandingPickerOptionView SelectedOption;

        public Signal ExpandedSignal = new Signal();
        public Signal CollapsedSignal = new Signal();

        public ExpandingPickerOptionView AddOption(Sprite optionSprite, Action tapCallback)
        {
            ExpandingPickerOptionView view = GameObject.Instantiate(this.OptionTemplate);
            view.gameObject.SetActive(true);
            view.SetImage(optionSprite);
            view.TapSignal.AddListener(tapCallback);
            // Passing false keeps the clone's local layout values relative to the new parent
            // instead of preserving its world position.
            view.transform.SetParent(this.OptionScrollerContents, false);

            // Hack for Appium tests to be able to find the right asset
            if (optionSprite != null)
            {
                view.gameObject.AddComponent<AutomationFindable>();
                // Only options with a sprite get an id, built as "HeroPicker_" plus the sprite's
                // name.
                view.gameObject.GetComponent<AutomationFindable>().AutomationId = "HeroPicker_" + optionSprite.name;
            }

            this.OriginalOptionOrder.Add(view);
            return view;
        }

        public void SetSelectedOption(ExpandingPickerOptionView optionView)
        {
            if (this.SelectedOption != null)
            {
                // The old selection returns to the list here; SortOptions then moves it to its
                // creation-order slot.
                this.SelectedOption.transform.SetParent(this.OptionScrollerContents, false);
            }

            this.SelectedOption = optionView;
            // Centered anchors and pivot, then a zero local position after reparenting, place the
            // option centered on the attach point.
            this.CenterAnchorAndPivots(this.SelectedOption.GetComponent<RectTransform>());

            this.SelectedOption.transform.SetParent(this.SelectedOptionAttachPoint.transform, false);
            this.SelectedOption.transform.localPosition = Vector3.zero;
            this.SelectedOption.transform.localScale = new Vector3(1, 1, 1);
            // Sorting must follow the reparenting, because SortOptions skips whichever option is
            // SelectedOption at that moment.
            this.SortOptions();
            this.SnapToTop();
        }

        public void Expand()
        {
            this.SetExpanded(true);
        }

        public void Collapse()
        {
            this.SetExpanded(false);
        }

        public void ToggleExpansion()
        {
            // Flips the stored state, so the first toggle expands, since IsExpanded starts false.
            this.SetExpanded(!this.IsExpanded);
        }

        /// <summary>
        /// The local IsExpanded value is not serialized, therefore we should use this method to check the status of the picker instead of the boolean by default.
        /// </summary>
        public bool GetIsExpanded()
        {
            return this.IsExpanded;
        }

        private void CenterAnchorAndPivots(RectTransform viewRect)
        {
            if (viewRect != null)
            {
                viewRect.anchorMin = new Vector2(0.5f, 0.5f);
                viewRect.anchorMax = new Vector2(0.5f, 0.5f);
                viewRect.pivot = new Vector2(0.5f, 0.5f);
                viewRect.position = Vector3.zero;
            }
        }

        private void SetExpanded(bool expanded)
        {
            this.IsExpanded = expanded;

            // Call the events before in case there is a listener before changing the final height.
            if(expanded)
            {
                // IsExpanded is already updated when these signals fire, so listeners calling
                // GetIsExpanded see the new state.
                this.ExpandedSignal.Dispatch();
            }
            else
            {
                this.CollapsedSignal.Dispatch();
            }

            this.ExpandingContainer.sizeDelta = expanded ? this.ExpandedDimensions : this.CollapsedDimensions;
        }

        private void SortOptions()
        {
            // Unparents every child, then re-adds options in creation order, so their sibling
            // order matches the order AddOption was called.
            this.OptionScrollerContents.DetachChildren();
            foreach (var view in this.OriginalOptionOrder)
            {
                if (view != this.SelectedOption)
                {
                    view.transform.SetParent(this.OptionScrollerContents.transform, false);
                    view.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }

        private void SnapToTop()
        {
            // A vertical normalized position of 1 is the top of the scroll range.
            this.OptionScroller.verticalNormalizedPosition = 1;
        }
    }
}
