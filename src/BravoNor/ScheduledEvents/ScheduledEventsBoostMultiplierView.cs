/*
 * Shows a multiplier badge for one or two matching bonus colours and greys the badge out when no
 * boost is available. Its two signals carry a selected hero id or deck id out to its mediator.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using BravoNor.UI;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;
using BravoNor.DeckRecipes;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsBoostMultiplierView : View
    {
        private const string MULTIPLIER_FORMAT = "{0}x";

        public GameObject OneMatchBadging;
        public TextMeshProUGUI OneMatchLabel;

        public GameObject TwoMatchBadging;
        public TextMeshProUGUI TwoMatchLabel;

        public Material DefaultMaterial;
        public Material FullDesaturationMaterial;

        //Outputs
        public Signal<string> OnHeroSelected  = new Signal<string>();
        public Signal<string> OnDeckSelected = new Signal<string>();

        /// <summary>
        /// Only the badge matching count is active: 1 shows the one-match badge, 2 shows the
        /// two-match badge, and any other count hides both. For example, count 2 with 1.5 shows
        /// "1.5x" on TwoMatchLabel.
        /// </summary>
        public void SetMultiplierCount(int count, float multiplierAmount)
        {
            if(OneMatchBadging != null)
            {
                OneMatchBadging.SetActive(count == 1);

                if(count == 1 && OneMatchLabel != null)
                {
                    OneMatchLabel.text = string.Format("{0}x", multiplierAmount);
                }
            }

            if (TwoMatchBadging != null)
            {
                TwoMatchBadging.SetActive(count == 2);

                if (count == 2 && TwoMatchLabel != null)
                {
                    TwoMatchLabel.text = string.Format("{0}x", multiplierAmount);
                }
            }
        }

        /// <summary>
        /// Applies the same material choice to both badges, whichever one is shown.
        /// </summary>
        public void SetMultiplierAvailability(bool isAvailable)
        {
            SetMaterialOnEventBadging(OneMatchBadging, isAvailable);
            SetMaterialOnEventBadging(TwoMatchBadging, isAvailable);
        }

        private void SetMaterialOnEventBadging(GameObject rootGobj, bool isAvailable)
        {
            if(rootGobj == null)
            {
                return;
            }

            // Called without includeInactive, so the Images of an inactive badge are not updated.
            var RenderedElements = rootGobj.GetComponentsInChildren<Image>();
            foreach(var Element in RenderedElements)
            {
                Element.material = isAvailable ? DefaultMaterial : FullDesaturationMaterial;
            }
        }
    }
}
