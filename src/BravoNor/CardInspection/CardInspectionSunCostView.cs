/*
 * Shows a card's cost as text in the UI text component, the world-space text component, or both,
 * whichever are assigned, and picks a sun or brain icon from the card's faction. Hide turns off
 * the text and both icons.
 */
using UnityEngine;
using TMPro;
using BravoNor.Engine;

namespace BravoNor.CardInspection
{
    public class CardInspectionSunCostView : strange.extensions.mediation.impl.View
    {
        public GameObject SunIcon;
        public GameObject BrainIcon;
        public TextMeshProUGUI SunCostText;
        public TextMeshPro SunCostTextNonUgui;

        /// <summary>
        /// Either text field may be unassigned. Each assigned one is shown and given the cost, and
        /// the icons are left untouched.
        /// </summary>
        public void ShowAndSetSunCost(int cost)
        {
            if (SunCostText != null)
            {
                SunCostText.gameObject.SetActive(true);
                SunCostText.text = cost.ToString();
            }

            if (SunCostTextNonUgui != null)
            {
                SunCostTextNonUgui.gameObject.SetActive(true);
                SunCostTextNonUgui.text = cost.ToString();
            }
        }

        public void SetFaction(FactionType faction)
        {
            // Any faction other than Plants or Zombies leaves both icons hidden.
            bool plantsPower = (faction == FactionType.Plants);
            bool zombiesPower = (faction == FactionType.Zombies);

            SunIcon.SetActive(plantsPower);
            BrainIcon.SetActive(zombiesPower);
        }

        public void Hide()
        {
            if (SunCostText != null)
            {
                SunCostText.gameObject.SetActive(false);
            }

            if (SunCostTextNonUgui != null)
            {
                SunCostTextNonUgui.gameObject.SetActive(false);
            }

            SunIcon.SetActive(false);
            BrainIcon.SetActive(false);
        }
    }
}
