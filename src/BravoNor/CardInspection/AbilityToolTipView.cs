/*
 * Drives an ability tooltip. It shows and hides the tooltip by firing Animator triggers whose
 * names are set in the inspector, moves it by anchored position, and can lift it onto its own
 * sorting layer through an optional override canvas.
 */
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.CardInspection
{ 
    public class AbilityToolTipView : View
    {
        public RectTransform ToolTipObject;
        public TextMeshProUGUI Label;
        public Animator Animator;

        public Canvas CanvasOverride;

        public string HideTrigger;
        public string ShowTrigger;
        public string HideInstantTrigger;

        /// <summary>
        /// Does nothing when no override canvas is assigned. layerOffset becomes the absolute
        /// sorting order within the given layer, not an offset added to the current order.
        /// </summary>
        public void SetCanvasOverride(int sortingLayerId, int layerOffset)
        {
            if (CanvasOverride != null)
            {
                CanvasOverride.overrideSorting = true;
                CanvasOverride.sortingLayerID = sortingLayerId;
                CanvasOverride.sortingOrder = layerOffset;
            }
        }

        public void Show()
        {
            Animator.SetTrigger(ShowTrigger);
        }

        public void Hide(bool instant)
        {              
            // The instant flag selects the separate instant-hide trigger; otherwise the normal
            // hide trigger fires.
            Animator.SetTrigger(instant ? HideInstantTrigger : HideTrigger);
        }

        public void SetAnchoredPosition(Vector2 anchoredPosition)
        {
            ToolTipObject.anchoredPosition = anchoredPosition;
        }
    }
}
